/*
 * Writes log entries to the console, with an optional color for each level. Write chooses a color,
 * then picks either a short marker form or the shared formatter. WriteConsoleLine sends
 * error-level text to standard error, and the previous console color is restored afterwards.
 */
using System;
using App.Strings;
using Microsoft.Extensions.Logging;

namespace Diagnostics.Logging
{
    public sealed class DebugLogSink : ILogSink
    {
        private readonly ILogFormatter _formatter;
        private readonly LoggerOptions _settings;

        public DebugLogSink(ILogFormatter formatter, LoggerOptions settings)
        {
            _formatter = formatter;
            _settings = settings;
        }

        public void Write(LogEntry entry)
        {
            // Saved before any change, so the finally block can restore it even if formatting or
            // writing throws.
            var original = Console.ForegroundColor;

            try
            {
                // Color is skipped when output is redirected, so files and pipes receive plain
                // text.
                if (_settings.GetUseColors() && !Console.IsOutputRedirected)
                {
                    Console.ForegroundColor = ResolveColor(entry.GetLevel());
                }

                // Entries whose properties carry the state marker get the short form; all other
                // entries use the formatter's default layout.
                WriteConsoleLine(entry.GetLevel(), FormatStructuredScope(entry) ?? _formatter.FormatEntry(entry, LogFormat.Default));
            }
            finally
            {
                if (_settings.GetUseColors() && !Console.IsOutputRedirected)
                {
                    Console.ForegroundColor = original;
                }
            }
        }

        private void WriteConsoleLine(LogLevel level, string formatted)
        {
            switch (level)
            {
                // Error, Critical and also None match here, because the pattern compares enum
                // values and None sits above Critical; lower levels go to standard output.
                case >= Microsoft.Extensions.Logging.LogLevel.Error:
                    Console.Error.WriteLine(formatted);
                    break;

                default:
                    Console.WriteLine(formatted);
                    break;
            }
        }

        private static ConsoleColor ResolveColor(LogLevel level)
        {
            switch (level)
            {
                case Microsoft.Extensions.Logging.LogLevel.Trace:
                case Microsoft.Extensions.Logging.LogLevel.Debug:
                    return ConsoleColor.DarkGray;

                case Microsoft.Extensions.Logging.LogLevel.Warning:
                    return ConsoleColor.Yellow;

                case Microsoft.Extensions.Logging.LogLevel.Error:
                case Microsoft.Extensions.Logging.LogLevel.Critical:
                    return ConsoleColor.Red;

                // Information and None fall through to gray.
                default:
                    return ConsoleColor.Gray;
            }
        }

        /// <summary>
        /// Returns null when there are no properties or the marker key is absent, which makes Write
        /// use the formatter instead. Only the message is sanitized; the marker is written as it
        /// is.
        /// </summary>
        private static string FormatStructuredScope(LogEntry entry)
        {
            if (entry.Properties is null ||
                !entry.Properties.TryGetValue(StringResources.StateKey(), out var marker))
            {
                return null;
            }

            return $"{marker}{StringResources.MarkerSeparator()}{LogFormatter.Sanitize(entry.GetMessage())}";
        }
    }
}
