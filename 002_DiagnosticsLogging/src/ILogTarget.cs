namespace Diagnostics.Logging;

/// <summary>
/// Reports the state changes of a process, each under its own marker.
/// </summary>
public interface ILogTarget
{
    void Start(string message);

    void Stop(string message);

    void Pause(string message);

    void Resume(string message);

    void Cancel(string message);
}
