/*
 * Keeps the most recent log entries in memory under one lock, serving both as a sink that receives
 * entries and as a buffer that can be read back or cleared.
 */
using Microsoft.Extensions.Logging;

namespace Diagnostics.Logging;

public sealed class InMemoryLogBuffer : ILogBuffer, ILogSink
{
    private readonly List<LogEntry> entries = [];
    private readonly int maxEntries;
    private readonly object sync = new();

    public InMemoryLogBuffer(int maxEntries = 500)
    {
        this.maxEntries = maxEntries;
    }

    public void Write(LogEntry entry) => Append(entry);

    public void Append(LogEntry entry)
    {
        lock (sync)
        {
            entries.Add(entry);
            if (entries.Count > maxEntries)
            {
                // Drops the oldest entries so that at most maxEntries remain.
                entries.RemoveRange(0, entries.Count - maxEntries);
            }
        }
    }

    public IReadOnlyList<LogEntry> GetEntries(int? count = null)
    {
        lock (sync)
        {
            // Each call returns a new list, so later appends do not change what the caller holds.
            return count is null ? [.. entries] : [.. entries.TakeLast(count.Value)];
        }
    }

    public void Clear()
    {
        lock (sync)
        {
            entries.Clear();
        }
    }
}
