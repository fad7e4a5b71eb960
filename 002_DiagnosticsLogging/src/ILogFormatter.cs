namespace Diagnostics.Logging;

/// <summary>
/// Turns an entry into one line of text for the sinks.
/// </summary>
public interface ILogFormatter
{
    string FormatEntry(LogEntry entry, LogFormat mode);
}
