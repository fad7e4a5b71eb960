namespace Diagnostics.Logging;

/// <summary>
/// Records an exception with a message and optional properties.
/// </summary>
public interface ILogStore
{
    void ReportException(Exception exception, string message, IReadOnlyDictionary<string, string>? properties = null);
}
