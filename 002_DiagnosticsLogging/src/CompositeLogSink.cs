/*
 * Passes each log entry to every configured sink in turn, in the order the sinks were supplied.
 */
using System.Collections.Generic;
using System.Linq;

namespace Diagnostics.Logging
{
    public sealed class CompositeLogSink : ILogSink
    {
        private readonly IReadOnlyList<ILogSink> _sinks;

        public CompositeLogSink(IEnumerable<ILogSink> sinks)
        {
            // Copied once, so later changes to the source sequence do not change the list of
            // sinks.
            _sinks = sinks.ToArray();
        }

        public void Write(LogEntry entry)
        {
            foreach (var sink in _sinks)
            {
                // An exception from one sink is swallowed here, so the sinks after it still
                // receive the entry.
                try
                {
                    sink.Write(entry);
                }
                catch
                {
                    // Keep one sink failure isolated.
                }
            }
        }
    }
}
