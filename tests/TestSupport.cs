/*
 * Shared helpers for the logging tests: fresh temporary directories, log entries with a fixed
 * timestamp, captured console output and a built service provider.
 */
using Diagnostics.Logging;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

// Console and environment variables are process-wide, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests;

internal static class TestSupport
{
    public static string NewDirectory() => Directory.CreateTempSubdirectory("logging-tests-").FullName;

    /// <summary>
    /// The fixed timestamp keeps rendered output identical on every run, so only level, message,
    /// category, exception and properties vary.
    /// </summary>
    public static LogEntry Entry(LogLevel level, string message, string category = "App.Orders", Exception? exception = null, IReadOnlyDictionary<string, object?>? properties = null) =>
        new(new DateTimeOffset(2026, 1, 2, 3, 4, 5, TimeSpan.Zero), level, category, default, message, exception, null, properties);

    /// <summary>Runs the action with standard output and error captured, and returns both.</summary>
    public static (string Out, string Error) Capture(Action action)
    {
        TextWriter oldOut = Console.Out, oldError = Console.Error;
        StringWriter output = new(), error = new();
        Console.SetOut(output);
        Console.SetError(error);
        try
        {
            action();
        }
        finally
        {
            // Restoring in finally keeps later tests on the real console even if the action
            // throws; the exception then propagates and nothing captured is returned.
            Console.SetOut(oldOut);
            Console.SetError(oldError);
        }
        return (output.ToString(), error.ToString());
    }

    public static ServiceProvider Services(Action<ILoggingBuilder> logging, Action<IServiceCollection>? more = null)
    {
        ServiceCollection services = new();
        services.AddLogging(logging);
        // Runs after AddLogging, so registrations made here come after the logging ones.
        more?.Invoke(services);
        return services.BuildServiceProvider();
    }
}
