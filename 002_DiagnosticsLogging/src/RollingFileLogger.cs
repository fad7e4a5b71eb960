/*
 * Writes timestamped lines to a new log file per instance and keeps a short in-memory list of
 * recent information, warning and error messages. The constructor creates the directory and the
 * file, writes a header naming the file, then records the path in a separate latest-file pointer.
 * All file writes and list changes run under one lock, and file writes are ignored once disposed.
 * If the file cannot be opened the writer stays null, so file output is skipped while the recent
 * lines still fill.
 */
using Microsoft.Extensions.Logging;

namespace Diagnostics.Logging;

public sealed class RollingFileLogger : ILogWriter, ILogStore, IDisposable
{
    private readonly StreamWriter? writer;
    private readonly int maxBufferedEntries;
    private readonly List<string> recentLines = [];
    private readonly object sync = new();
    private bool disposed;
    private readonly string filePath;
    private readonly string latestFilePath;

    public RollingFileLogger(string fileNamePrefix, string directory, int maxBufferedEntries = 100, string? latestLogFileName = null)
    {
        // The file name is the prefix followed by the timestamp.
        ArgumentException.ThrowIfNullOrWhiteSpace(fileNamePrefix, LogTexts.FileNamePrefixParameter());
        this.maxBufferedEntries = maxBufferedEntries;
        global::System.IO.Directory.CreateDirectory(directory);
        string fileName;
        fileName = $"{fileNamePrefix}-{DateTimeOffset.Now.ToString(LogTexts.FileTimestampFormat())}{LogTexts.LogFileExtension()}";
        filePath = global::System.IO.Path.Combine(directory, fileName);
        latestFilePath = global::System.IO.Path.Combine(directory, latestLogFileName ?? LogTexts.LatestFileName());
        try
        {
            // CreateNew fails if the file already exists, FileShare.Read lets other processes read
            // while it is open, and AutoFlush pushes each line to disk as it is written.
            writer = new StreamWriter(new FileStream(GetFilePath(), FileMode.CreateNew, FileAccess.Write, FileShare.Read)) { AutoFlush = true };
            WriteToFile(LogTexts.InformationLevel(), LogTexts.LogFileLabel() + GetFilePath());
            WriteLatestFilePointer();
        }
        catch
        {
            writer = null;
        }
    }

    public string GetFilePath() => filePath;

    public string GetLatestFilePath() => latestFilePath;

    public void WriteInformation(string message) => WriteInformationEntry(LogTexts.GeneralCategory(), message);

    public void WriteDebug(string message) => WriteToFile(LogTexts.DebugLevel(), message);

    public void WriteException(string message, Exception exception) => WriteErrorWithException(exception, message);

    public void WriteInformationEntry(string category, string message)
    {
        // Only the information, warning and error entry methods feed the recent-line list; debug
        // and exception writes go to the file alone.
        AddRecentLine(message);
        WriteToFile(LogTexts.InformationLevel(), message);
    }

    public void WriteWarningEntry(string category, string message)
    {
        AddRecentLine(LogTexts.WarningPrefix() + message);
        WriteToFile(LogTexts.WarningLevel(), message);
    }

    public void WriteErrorEntry(string category, string message)
    {
        AddRecentLine(LogTexts.ErrorPrefix() + message);
        WriteToFile(LogTexts.ErrorLevel(), message);
    }

    public IReadOnlyList<string> GetRecentLines(int count)
    {
        lock (sync)
        {
            return [.. recentLines.TakeLast(count)];
        }
    }

    public void ClearRecentLines()
    {
        lock (sync)
        {
            recentLines.Clear();
        }
    }

    public void WriteErrorWithException(Exception exception, string message, IReadOnlyDictionary<string, string>? properties = null) => WriteToFile(LogTexts.ErrorLevel(), $"{message}{LogTexts.ExceptionSeparator()}{exception}");

    public void ReportException(Exception exception, string message, IReadOnlyDictionary<string, string>? properties = null) => WriteErrorWithException(exception, message, properties);

    public void Dispose()
    {
        lock (sync)
        {
            // Repeated Dispose calls return here, so the closing line is written once.
            if (disposed)
            {
                return;
            }
            // The closing line is written before disposed is set, because WriteToFile ignores
            // writes once that flag is true; C# locks are reentrant, so the nested lock in
            // WriteToFile does not block.
            WriteToFile(LogTexts.InformationLevel(), LogTexts.LogClosedMessage());
            disposed = true;
            writer?.Dispose();
        }
    }

    private void AddRecentLine(string message)
    {
        DateTimeOffset timestamp;
        // The time is read before taking the lock, so under contention a line can carry an earlier
        // time than the line stored before it.
        timestamp = DateTimeOffset.Now;
        lock (sync)
        {
            recentLines.Add($"{LogTexts.OpeningBracket()}{timestamp.ToString(LogTexts.TimeFormat())}{LogTexts.ClosingBracket()}{message}");
            // Lines are added one at a time, so removing one keeps the list at maxBufferedEntries:
            // with 100, the 101st line drops the oldest.
            if (recentLines.Count > maxBufferedEntries)
            {
                recentLines.RemoveAt(0);
            }
        }
    }

    private void WriteToFile(string category, string message)
    {
        lock (sync)
        {
            if (disposed)
            {
                return;
            }
            writer?.WriteLine($"{DateTimeOffset.Now.ToString(LogTexts.TimestampFormat())}{LogTexts.SpacedOpeningBracket()}{category}{LogTexts.ClosingBracket()}{message}");
        }
    }

    private void WriteLatestFilePointer()
    {
        try
        {
            global::System.IO.File.WriteAllText(GetLatestFilePath(), GetFilePath());
        }
        catch
        {
            // A failed pointer write is recorded as a warning in the log file itself and does not
            // stop construction.
            WriteToFile(LogTexts.WarningLevel(), LogTexts.PointerWriteFailedMessage() + GetLatestFilePath());
        }
    }
}
