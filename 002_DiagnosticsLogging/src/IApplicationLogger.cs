namespace Diagnostics.Logging;

public interface IApplicationLogger
{
    void LogInformation(string message);

    void LogMessage(string message);

    void LogFailure(string message, Exception? exception = null);
}
