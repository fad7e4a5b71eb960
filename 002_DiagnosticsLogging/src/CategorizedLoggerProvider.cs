/*
 * Gives Microsoft.Extensions.Logging one cached CategoryLogger per category, and every logger
 * shares the same sink, options, enricher array and scope provider. Category names are first
 * mapped through names taken from category registrations, so several raw names can land on one
 * logger. Loggers read the scope provider through a delegate instead of holding it, so a provider
 * set later by the logging factory reaches loggers that already exist. A logger is enabled only
 * above None, at or over the minimum level, and outside the excluded categories.
 */
using Microsoft.Extensions.Logging;
using System.Collections.Concurrent;

namespace Diagnostics.Logging;

public sealed partial class CategorizedLoggerProvider : ILoggerProvider, IDisposable, ISupportExternalScope
{
    private readonly ILogSink sink;
    private readonly LoggerOptions options;
    private readonly ILogEnricher[] enrichers;
    private readonly IReadOnlyDictionary<string, string> categoryNames;
    private readonly ConcurrentDictionary<string, CategoryLogger> loggers = new();
    private IExternalScopeProvider scopeProvider = new LoggerExternalScopeProvider();

    public CategorizedLoggerProvider(ILogSink sink, LoggerOptions options, IEnumerable<ILogEnricher>? enrichers = null, IEnumerable<ICategoryRegistration>? categoryRegistrations = null)
    {
        this.sink = sink;
        this.options = options;
        this.enrichers = enrichers?.ToArray() ?? [];
        // Keys are service type full names with '+' turned into '.', so a nested type Outer+Inner
        // matches the category Outer.Inner. Types without a full name are skipped, and when two
        // registrations share a key the last one's name wins.
        categoryNames = (categoryRegistrations ?? []).Where(registration => !string.IsNullOrWhiteSpace(registration.GetServiceType().FullName)).GroupBy(registration => registration.GetServiceType().FullName!.Replace('+', '.'), StringComparer.Ordinal).ToDictionary(group => group.Key, group => group.Last().GetName(), StringComparer.Ordinal);
    }

    public ILogger CreateLogger(string categoryName)
    {
        string name;
        name = categoryNames.TryGetValue(categoryName, out var normalizedName) ? normalizedName : categoryName;
        // Categories with no registration keep their own name; under contention GetOrAdd may run
        // the factory more than once, but only one logger is stored and returned.
        return loggers.GetOrAdd(name, CreateCategoryLogger);
    }

    public void SetScopeProvider(IExternalScopeProvider scopeProvider) => this.scopeProvider = scopeProvider;

    public void Dispose()
    {
        if (sink is IDisposable disposableSink)
        {
            disposableSink.Dispose();
        }
    }

    private CategoryLogger CreateCategoryLogger(string name) => new(name, sink, options, enrichers, GetScopeProvider);

    private IExternalScopeProvider GetScopeProvider() => scopeProvider;

    private sealed partial class CategoryLogger : ILogger
    {
        private readonly string categoryName;
        private readonly ILogSink sink;
        private readonly LoggerOptions options;
        private readonly ILogEnricher[] enrichers;
        private readonly Func<IExternalScopeProvider> scopes;

        public CategoryLogger(string name, ILogSink sink, LoggerOptions options, ILogEnricher[] enrichers, Func<IExternalScopeProvider> scopes)
        {
            categoryName = name;
            this.sink = sink;
            this.options = options;
            this.enrichers = enrichers;
            this.scopes = scopes;
        }

        public IDisposable? BeginScope<TState>(TState state) where TState : notnull => scopes().Push(state);

        public bool IsEnabled(LogLevel logLevel) => logLevel != LogLevel.None && logLevel >= options.GetMinimumLevel() && !IsExcluded(categoryName);

        private bool IsExcluded(string name)
        {
            string shortName;
            shortName = LogFormatter.ShortCategory(name);
            // A category is excluded when its full name starts with an entry or its short name
            // equals one: App.Data excludes App.Data.Repo, and so does Repo.
            return options.ExcludedCategories.Any(excluded => name.StartsWith(excluded, StringComparison.Ordinal) || shortName.Equals(excluded, StringComparison.Ordinal));
        }

        private static void AppendScope(object? scope, ScopeState state)
        {
            // Key-value scopes add their non-null values as properties, and a later scope with the
            // same key overwrites the earlier value.
            if (scope is IEnumerable<KeyValuePair<string, object?>> values)
            {
                foreach (var pair in values)
                {
                    if (pair.Value != null)
                    {
                        state.Properties[pair.Key] = pair.Value;
                    }
                }
            }
            if (state.IncludeScopes)
            {
                state.Scopes.Add(scope?.ToString() ?? string.Empty);
            }
        }

        private sealed record ScopeState(IDictionary<string, object?> Properties, List<string> Scopes, bool IncludeScopes);
    }
}
