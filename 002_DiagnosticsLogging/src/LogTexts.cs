/*
 * Resource texts shared by the formatter, the loggers, the sinks and the logging extensions: level
 * names, date-time formats, separators, line prefixes, escape pairs, file names and templates.
 */
namespace Diagnostics.Logging;

internal static class LogTexts
{
    public static string FallbackCategory() => "General";
    public static string ExceptionSeparator() => ": ";
    public static string ErrorPrefix() => "ERROR: ";
    public static string ClosingBracket() => "] ";
    public static string Space() => " ";
    public static string FileTimestampFormat() => "yyyyMMdd-HHmmss";
    public static string ConsoleCategory() => "Console";
    public static string MessageSeparator() => ": ";
    public static string FieldSeparator() => "] [";
    public static string DebugLevel() => "Debug";
    public static string WarningLevel() => "Warning";
    public static string CriticalLevel() => "Critical";
    public static string ArrowReplacement() => "->";
    public static string EscapedCarriageReturn() => "\\r";
    public static string EscapedLineFeed() => "\\n";
    public static string EscapedTab() => "\\t";
    public static string LatestFileName() => "latest.txt";
    public static string GeneralCategory() => "General";
    public static string SpacedOpeningBracket() => " [";
    public static string InformationLevel() => "Information";
    public static string ErrorLevel() => "Error";
    public static string NoneLevel() => "None";
    public static string CarriageReturn() => "\r";
    public static string LineFeed() => "\n";
    public static string Tab() => "\t";
    public static string FileNamePrefixParameter() => "fileNamePrefix";
    public static string LogFileLabel() => "Log file: ";
    public static string LogClosedMessage() => "Log closed";
    public static string PointerWriteFailedMessage() => "Could not write the pointer file ";
    public static string WarningPrefix() => "WARNING: ";
    public static string OpeningBracket() => "[";
    public static string MessageTemplate() => "{Message}";
    public static string LogFileExtension() => ".log";
    public static string TimeFormat() => "HH:mm:ss";
    public static string TimestampFormat() => "yyyy-MM-dd HH:mm:ss.fff";
    public static string TraceLevel() => "Trace";
}
