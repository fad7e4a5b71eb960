/*
 * Turns log entries into text records and cleans strings for output. FormatEntry shortens the
 * category and sanitizes the message, then builds either a compact line with the time and a
 * one-letter level code or a fuller line with the timestamp, level name and category inside the
 * brackets. An exception follows on its own line, sanitized the same way.
 */
using Microsoft.Extensions.Logging;
using System.Text;

namespace Diagnostics.Logging;

public sealed class LogFormatter : ILogFormatter
{
    public string FormatEntry(LogEntry entry, LogFormat mode)
    {
        string category;
        string cleanMessage;
        string body;
        category = ShortCategory(entry.GetCategory());
        cleanMessage = Sanitize(entry.GetMessage());
        body = mode == LogFormat.Compact ? $"{LogTexts.OpeningBracket()}{entry.GetTimestamp().ToString(LogTexts.TimeFormat())}{LogTexts.ClosingBracket()}{GetLevelCode(entry.GetLevel())}{LogTexts.Space()}{category}{LogTexts.MessageSeparator()}{cleanMessage}" : $"{LogTexts.OpeningBracket()}{entry.GetTimestamp().ToString(LogTexts.TimestampFormat())}{LogTexts.FieldSeparator()}{GetLevelName(entry.GetLevel())}{LogTexts.FieldSeparator()}{category}{LogTexts.ClosingBracket()}{cleanMessage}";
        if (entry.Exception == null)
        {
            return body;
        }
        return $"{body}{Environment.NewLine}{Sanitize(entry.Exception.ToString())}";
    }

    /// <summary>
    /// None and any value outside the defined levels fall back to the None text.
    /// </summary>
    public static string GetLevelName(LogLevel level) => level switch
    {
        LogLevel.Trace => LogTexts.TraceLevel(),
        LogLevel.Debug => LogTexts.DebugLevel(),
        LogLevel.Information => LogTexts.InformationLevel(),
        LogLevel.Warning => LogTexts.WarningLevel(),
        LogLevel.Error => LogTexts.ErrorLevel(),
        LogLevel.Critical => LogTexts.CriticalLevel(),
        _ => LogTexts.NoneLevel()
    };

    public static char GetLevelCode(LogLevel level) => level switch
    {
        LogLevel.Trace => 'T',
        LogLevel.Debug => 'D',
        LogLevel.Information => 'I',
        LogLevel.Warning => 'W',
        LogLevel.Error => 'E',
        LogLevel.Critical => 'C',
        _ => 'N'
    };

    public static string ShortCategory(string categoryName)
    {
        int separatorIndex;
        if (string.IsNullOrWhiteSpace(categoryName))
        {
            return LogTexts.FallbackCategory();
        }
        separatorIndex = categoryName.LastIndexOf('.');
        // A name with no dot, or one ending in a dot, is returned whole: App.Data.Repo gives Repo,
        // while App. stays App.
        if (separatorIndex < 0 || separatorIndex >= categoryName.Length - 1)
        {
            return categoryName;
        }
        return categoryName[(separatorIndex + 1)..];
    }

    public static string Sanitize(string message)
    {
        StringBuilder builder;
        if (string.IsNullOrEmpty(message))
        {
            return string.Empty;
        }
        builder = new StringBuilder(message.Length);
        foreach (char character in message)
        {
            // The arrow is checked first because it lies outside ASCII and would otherwise become
            // '?'.
            if (character == '→')
            {
                builder.Append(LogTexts.ArrowReplacement());
                continue;
            }
            // Line breaks, tabs and printable ASCII from space to tilde pass through; anything
            // else becomes '?', so café becomes caf?.
            if (character is '\n' or '\r' or '\t' || (character >= ' ' && character <= '~'))
            {
                builder.Append(character);
                continue;
            }
            builder.Append('?');
        }
        return builder.ToString();
    }

    /// <summary>
    /// After sanitizing, the LogTexts CarriageReturn, LineFeed and Tab texts are swapped for their
    /// escaped counterparts in that order.
    /// </summary>
    public static string EscapeSpecialCharacters(string message) => Sanitize(message).Replace(LogTexts.CarriageReturn(), LogTexts.EscapedCarriageReturn(), StringComparison.Ordinal).Replace(LogTexts.LineFeed(), LogTexts.EscapedLineFeed(), StringComparison.Ordinal).Replace(LogTexts.Tab(), LogTexts.EscapedTab(), StringComparison.Ordinal);
}
