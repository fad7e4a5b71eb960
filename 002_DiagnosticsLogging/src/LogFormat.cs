namespace Diagnostics.Logging;

/// <summary>
/// The layouts of <see cref="ILogFormatter.FormatEntry"/>: Default has the full level name,
/// Compact the one-letter level code.
/// </summary>
public enum LogFormat
{
    Default = 0,
    Compact = 1,
}
