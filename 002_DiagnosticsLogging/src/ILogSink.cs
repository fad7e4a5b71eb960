namespace Diagnostics.Logging;

/// <summary>
/// Receives each finished log entry; the composite sink hands one entry to every sink it holds.
/// </summary>
public interface ILogSink
{
    void Write(LogEntry entry);
}
