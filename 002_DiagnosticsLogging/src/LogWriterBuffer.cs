/*
 * Keeps the most recent event lines in memory, up to a fixed capacity, for later inspection.
 * TrackEvent, RecordWithPrefix and SetProperty all pass through AddLine, which builds one string
 * per event and drops the oldest line when the list is full. GetRecentEvents and Reset read or
 * clear the same list under the same lock.
 */
using System.Collections.Generic;
using System.Linq;

namespace Diagnostics.Logging
{
    public sealed class LogWriterBuffer : ILogWriter
    {
        private readonly int _capacity;
        private readonly List<string> _lines = new List<string>();
        private readonly object _sync = new object();

        /// <summary>
        /// A capacity of zero or less keeps nothing, because every add then goes over the limit and
        /// is removed at once.
        /// </summary>
        public LogWriterBuffer(int capacity = 100)
        {
            _capacity = capacity;
        }

        public void TrackEvent(string category, string message)
        {
            AddLine(category, message);
        }

        public void RecordWithPrefix(string category, string message)
        {
            AddLine(category, LogTexts.WarningPrefix() + message);
        }

        public void SetProperty(string category, string message)
        {
            AddLine(category, LogTexts.ErrorPrefix() + message);
        }

        /// <summary>
        /// Copies into an array inside the lock, so the caller gets a snapshot that later adds do
        /// not change. A count of zero or less returns an empty list, and a count above the stored
        /// number returns every line.
        /// </summary>
        public IReadOnlyList<string> GetRecentEvents(int count)
        {
            lock (_sync)
            {
                return _lines.TakeLast(count).ToArray();
            }
        }

        public void Reset()
        {
            lock (_sync)
            {
                _lines.Clear();
            }
        }

        public void WriteInformationEntry(string category, string message) => TrackEvent(category, message);

        public void WriteWarningEntry(string category, string message) => RecordWithPrefix(category, message);

        public void WriteErrorEntry(string category, string message) => SetProperty(category, message);

        public IReadOnlyList<string> GetRecentLines(int count) => GetRecentEvents(count);

        public void ClearRecentLines() => Reset();

        private void AddLine(string category, string message)
        {
            lock (_sync)
            {
                _lines.Add(LogTexts.OpeningBracket() + category + LogTexts.ClosingBracket() + message);
                // At most one line is removed per add, which holds the list at capacity: with the
                // default of 100, the 101st add drops the first line.
                if (_lines.Count > _capacity)
                {
                    _lines.RemoveAt(0);
                }
            }
        }
    }
}
