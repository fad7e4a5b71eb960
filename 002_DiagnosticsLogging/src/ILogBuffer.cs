namespace Diagnostics.Logging;

/// <summary>
/// Keeps recent entries in memory; as a sink it is added to the composite like the others.
/// </summary>
public interface ILogBuffer : ILogSink
{
    void Append(LogEntry entry);

    IReadOnlyList<LogEntry> GetEntries(int? count = null);

    void Clear();
}
