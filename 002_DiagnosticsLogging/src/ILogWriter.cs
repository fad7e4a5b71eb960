namespace Diagnostics.Logging;

/// <summary>
/// Writes event lines by category and keeps the most recent ones for reading back.
/// </summary>
public interface ILogWriter
{
    void WriteInformationEntry(string category, string message);

    void WriteWarningEntry(string category, string message);

    void WriteErrorEntry(string category, string message);

    IReadOnlyList<string> GetRecentLines(int count);

    void ClearRecentLines();
}
