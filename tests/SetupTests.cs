using Diagnostics.Logging;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using static Tests.TestSupport;

namespace Tests;

public class SetupTests
{
    [Fact]
    public void CreateLoggerFactory_WritesInformationToConsoleAndFile_AndDropsDebug()
    {
        string directory = NewDirectory();
        (string output, _) = Capture(() =>
        {
            using ILoggerFactory factory = LoggingExtensions.CreateLoggerFactory(options =>
            {
                options.SetDirectory(directory);
                options.SetFileName("app.log");
            });
            ILogger logger = factory.CreateLogger("App.Orders");
            logger.LogInformation("order {Id} placed", 7);
            logger.LogDebug("hidden");
        });

        Assert.Contains("] I Orders: order 7 placed", output);
        Assert.DoesNotContain("hidden", output);
        Assert.EndsWith("[Information] [Orders] order 7 placed", Assert.Single(File.ReadAllLines(Path.Combine(directory, "app.log"))));
    }

    [Fact]
    public void DebugPreset_WritesDebugToDebugSinkFileAndBuffer_AndReplacesGenericLogger()
    {
        string directory = NewDirectory();
        using ServiceProvider provider = Services(builder => builder.AddDebugLogging(options => options.SetDirectory(directory)));
        ILogger<LogStore> logger = provider.GetRequiredService<ILogger<LogStore>>();

        (string output, _) = Capture(() => logger.LogDebug("debug line"));

        Assert.IsType<CategoryLogger<LogStore>>(logger);
        Assert.EndsWith("[Debug] [Application] debug line" + Environment.NewLine, output);
        Assert.Equal("debug line", Assert.Single(provider.GetRequiredService<ILogBuffer>().GetEntries()).GetMessage());
        Assert.EndsWith("debug line", Assert.Single(File.ReadAllLines(Assert.Single(Directory.GetFiles(directory)))));
    }

    [Fact]
    public void InformationPreset_RedactsSensitiveScopeValues_AndKeepsTheDefaultGenericLogger()
    {
        using ServiceProvider provider = Services(builder => builder.AddInformationLogging(options =>
        {
            options.SetDirectory(NewDirectory());
            options.SetWriteToConsole(false);
        }));
        ILogger<LogStore> logger = provider.GetRequiredService<ILogger<LogStore>>();

        using (logger.BeginScope(new Dictionary<string, object?> { ["Password"] = "hunter2", ["User"] = "ann" }))
        {
            logger.LogInformation("signed in");
        }

        Assert.IsNotType<CategoryLogger<LogStore>>(logger);
        IReadOnlyDictionary<string, object?> properties = Assert.Single(provider.GetRequiredService<ILogBuffer>().GetEntries()).Properties!;
        Assert.Equal("***", properties["Password"]);
        Assert.Equal("ann", properties["User"]);
    }

    [Fact]
    public void ConsolePreset_TurnsBufferAndFileOff_AndTakesTheLevelFromItsFlag()
    {
        string directory = NewDirectory();
        using ServiceProvider provider = Services(builder => builder.AddConsoleLogging(useDebugLevel: true, options => options.SetDirectory(directory)));

        (string output, _) = Capture(() => provider.GetRequiredService<ILoggerFactory>().CreateLogger("App.Jobs").LogDebug("tick"));

        Assert.Contains("] D Jobs: tick", output);
        Assert.Empty(provider.GetRequiredService<ILogBuffer>().GetEntries());
        Assert.Empty(Directory.GetFiles(directory));
        Assert.Equal("Console", provider.GetRequiredService<LoggerOptions>().DefaultCategory);
    }

    [Fact]
    public void AddLoggingServices_RegistersTheServices_WithTheSinksItsSwitchesChoose()
    {
        ServiceCollection services = new();
        services.AddLogging();
        services.AddLoggingServices(options => options.SetWriteToBuffer(true));
        using ServiceProvider provider = services.BuildServiceProvider();
        LogEntry entry = Entry(LogLevel.Information, "direct");

        provider.GetRequiredService<ILogSink>().Write(entry);

        Assert.Same(entry, Assert.Single(provider.GetRequiredService<ILogBuffer>().GetEntries()));
        Assert.IsType<LogWriterBuffer>(provider.GetRequiredService<ILogWriter>());
        Assert.Empty(provider.GetServices<ILoggerProvider>().OfType<CategorizedLoggerProvider>());
    }

    [Fact]
    public void AddServiceRegistrations_NamesTypedLoggerCategories_LastRegistrationWins()
    {
        using ServiceProvider provider = Services(
            builder => builder.AddDebugLogging(options =>
            {
                options.SetDirectory(NewDirectory());
                options.SetWriteToDebug(false);
            }),
            services => services
                .AddServiceRegistrations("First", typeof(ApplicationLogger))
                .AddServiceRegistrations("Payments", typeof(ApplicationLogger)));

        provider.GetRequiredService<IApplicationLogger>().LogMessage("paid");
        provider.GetRequiredService<ILogTarget>().Start("go");

        IReadOnlyList<LogEntry> entries = provider.GetRequiredService<ILogBuffer>().GetEntries();
        Assert.Equal(["Payments", "Application"], entries.Select(entry => entry.GetCategory()));
        Assert.Throws<ArgumentException>(() => new ServiceCollection().AddServiceRegistrations(" ", typeof(LogStore)));
    }
}
