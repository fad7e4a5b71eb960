/*
 * Writes each entry to standard output as one line in the formatter's compact layout.
 */
namespace Diagnostics.Logging
{
    public sealed class ConsoleLogSink : ILogSink
    {
        private readonly ILogFormatter _formatter;

        public ConsoleLogSink(ILogFormatter formatter)
        {
            _formatter = formatter;
        }

        public void Write(LogEntry entry)
        {
            Console.WriteLine(_formatter.FormatEntry(entry, LogFormat.Compact));
        }
    }
}
