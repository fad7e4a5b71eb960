/*
 * Provides a sink that accepts entries and writes nothing, so adding it to the composite sink
 * produces no output.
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
        }
    }
}
