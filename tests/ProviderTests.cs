using Diagnostics.Logging;
using Microsoft.Extensions.Logging;

namespace Tests;

public class ProviderTests
{
    private sealed class Inner;

    private sealed class MachineEnricher : ILogEnricher
    {
        public void Enrich(IDictionary<string, object?> properties) => properties["Machine"] = "m1";
    }

    [Fact]
    public void Logger_DropsEntriesBelowTheLevel_AndExcludedCategories()
    {
        InMemoryLogBuffer buffer = new();
        LoggerOptions options = new();
        options.SetMinimumLevel(LogLevel.Warning);
        options.ExcludedCategories.Add("Noise");
        CategorizedLoggerProvider provider = new(buffer, options);

        provider.CreateLogger("App.Noise").LogError("last segment");
        provider.CreateLogger("Noise.Inner").LogError("prefix");
        provider.CreateLogger("App.NoiseX").LogError("kept");
        provider.CreateLogger("App").LogInformation("below");

        Assert.Equal("kept", Assert.Single(buffer.GetEntries()).GetMessage());
        Assert.False(provider.CreateLogger("App").IsEnabled(LogLevel.None));
    }

    [Fact]
    public void Logger_TakesRegisteredCategoryNames_ForNestedTypes()
    {
        InMemoryLogBuffer buffer = new();
        CategorizedLoggerProvider provider = new(buffer, new LoggerOptions(), categoryRegistrations: [new ICategoryRegistration(typeof(Inner), "Mapped")]);

        provider.CreateLogger(typeof(Inner).FullName!.Replace('+', '.')).LogWarning("x");

        Assert.Equal("Mapped", Assert.Single(buffer.GetEntries()).GetCategory());
    }

    [Fact]
    public void Logger_GathersScopesAndEnrichers_AndRedactsOnlyWhenAsked()
    {
        InMemoryLogBuffer buffer = new();
        LoggerOptions options = new();
        options.SetIncludeScopes(true);
        options.SetRedactSensitive(true);
        CategorizedLoggerProvider provider = new(buffer, options, [new MachineEnricher()]);
        ILogger logger = provider.CreateLogger("App");

        using (logger.BeginScope("request 5"))
        using (logger.BeginScope(new Dictionary<string, object?> { ["TOKEN"] = "abc", ["User"] = "ann", ["Empty"] = null }))
        {
            logger.LogInformation("inside");
            options.SetRedactSensitive(false);
            options.SetIncludeScopes(false);
            logger.LogInformation("plain");
        }

        LogEntry inside = buffer.GetEntries()[0];
        Assert.Equal(2, inside.Scopes!.Count);
        Assert.Equal("request 5", inside.Scopes[0]);
        Assert.Equal(new Dictionary<string, object?> { ["TOKEN"] = "***", ["User"] = "ann", ["Machine"] = "m1" }, inside.Properties);
        LogEntry plain = buffer.GetEntries()[1];
        Assert.Null(plain.Scopes);
        Assert.Equal("abc", plain.Properties!["TOKEN"]);
    }
}
