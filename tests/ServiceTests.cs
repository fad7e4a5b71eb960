using Diagnostics.Logging;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using static Tests.TestSupport;

namespace Tests;

public class ServiceTests
{
    private static ServiceProvider DebugServices(bool debugSink = false) => Services(builder => builder.AddDebugLogging(options =>
    {
        options.SetDirectory(NewDirectory());
        options.SetWriteToDebug(debugSink);
    }));

    [Fact]
    public void LogWriters_KeepTheNewestPrefixedLines_AndClearThem()
    {
        string directory = NewDirectory();
        using RollingFileLogger rolling = new("app", directory, maxBufferedEntries: 2);

        foreach (ILogWriter writer in new ILogWriter[] { new LogWriterBuffer(2), rolling })
        {
            writer.WriteInformationEntry("Orders", "opened");
            writer.WriteWarningEntry("Orders", "slow");
            writer.WriteErrorEntry("Orders", "failed");

            IReadOnlyList<string> lines = writer.GetRecentLines(10);
            Assert.Equal(2, lines.Count);
            Assert.EndsWith("WARNING: slow", lines[0]);
            Assert.EndsWith("ERROR: failed", lines[1]);
            writer.ClearRecentLines();
            Assert.Empty(writer.GetRecentLines(10));
        }
        Assert.Contains(File.ReadAllLines(rolling.GetFilePath()), line => line.EndsWith("[Warning] slow"));
        Assert.Equal(rolling.GetFilePath(), File.ReadAllText(rolling.GetLatestFilePath()));

        using RollingFileLogger other = new("audit", directory);
        Assert.StartsWith("audit", Path.GetFileName(other.GetFilePath()));
        Assert.True(File.Exists(other.GetFilePath()));
    }

    [Fact]
    public void LogStores_RecordTheExceptionWithItsMessageAndProperties()
    {
        using ServiceProvider provider = DebugServices();
        InvalidOperationException exception = new("boom");

        provider.GetRequiredService<ILogStore>().ReportException(exception, "charge failed", new Dictionary<string, string> { ["Order"] = "42" });

        LogEntry entry = Assert.Single(provider.GetRequiredService<ILogBuffer>().GetEntries());
        Assert.Equal((LogLevel.Error, "charge failed", "42"), (entry.GetLevel(), entry.GetMessage(), entry.Properties!["Order"]));
        Assert.Same(exception, entry.Exception);

        using RollingFileLogger rolling = new("app", NewDirectory());
        ((ILogStore)rolling).ReportException(exception, "charge failed");
        Assert.Contains(File.ReadAllLines(rolling.GetFilePath()), line => line.EndsWith("[Error] charge failed: System.InvalidOperationException: boom"));
        Assert.Empty(rolling.GetRecentLines(10));
    }

    [Fact]
    public void LogTarget_LogsEachStateUnderItsMarkerAndLevel_InTheDebugSinksShortForm()
    {
        using ServiceProvider provider = DebugServices(debugSink: true);
        ILogTarget target = provider.GetRequiredService<ILogTarget>();

        (string output, string error) = Capture(() =>
        {
            target.Start("a");
            target.Stop("b");
            target.Pause("c");
            target.Resume("d");
            target.Cancel("e");
        });

        IReadOnlyList<LogEntry> entries = provider.GetRequiredService<ILogBuffer>().GetEntries();
        Assert.Equal(
            [(LogLevel.Information, "START"), (LogLevel.Information, "STOP"), (LogLevel.Warning, "PAUSE"), (LogLevel.Information, "RESUME"), (LogLevel.Debug, "CANCEL")],
            entries.Select(entry => (entry.GetLevel(), entry.Properties!["State"])));
        Assert.Equal("Completed", entries[1].Properties!["Outcome"]);
        Assert.False(entries[0].Properties!.ContainsKey("Outcome"));
        Assert.Equal(["START: a", "STOP: b", "PAUSE: c", "RESUME: d", "CANCEL: e"], output.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
        Assert.Empty(error);
    }

    [Fact]
    public void ApplicationLogger_LogsTheMessageAsText_AndFailuresAsErrors()
    {
        using ServiceProvider provider = DebugServices();
        IApplicationLogger logger = provider.GetRequiredService<IApplicationLogger>();
        Exception exception = new("x");

        logger.LogInformation("total {not a placeholder}");
        logger.LogFailure("failed", exception);
        logger.LogFailure("failed again");

        IReadOnlyList<LogEntry> entries = provider.GetRequiredService<ILogBuffer>().GetEntries();
        Assert.Equal("total {not a placeholder}", entries[0].GetMessage());
        Assert.Equal((LogLevel.Error, exception), (entries[1].GetLevel(), entries[1].Exception));
        Assert.Equal((LogLevel.Error, null), (entries[2].GetLevel(), entries[2].Exception));
    }
}
