using Microsoft.Extensions.Logging;

namespace Diagnostics.Logging;

public sealed partial class CategorizedLoggerProvider
{
    private sealed partial class CategoryLogger
    {
        private const string RedactedValue = "***";

        /// <summary>
        /// Gathers the scopes' properties, lets each enricher add its own, masks the sensitive
        /// ones when redaction is on, and writes one entry to the sink.
        /// </summary>
        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception? exception, Func<TState, Exception?, string> formatter)
        {
            if (!IsEnabled(logLevel))
            {
                return;
            }
            Dictionary<string, object?> properties = new(StringComparer.Ordinal);
            ScopeState scopeState = new(properties, [], options.GetIncludeScopes());
            scopes().ForEachScope(AppendScope, scopeState);
            foreach (ILogEnricher enricher in enrichers)
            {
                enricher.Enrich(properties);
            }
            if (options.GetRedactSensitive())
            {
                foreach (string key in properties.Keys.Where(key => options.SensitiveKeys.Contains(key, StringComparer.OrdinalIgnoreCase)).ToList())
                {
                    properties[key] = RedactedValue;
                }
            }
            sink.Write(new LogEntry(DateTimeOffset.Now, logLevel, categoryName, eventId, formatter(state, exception), exception, scopeState.IncludeScopes ? scopeState.Scopes : null, properties.Count > 0 ? properties : null));
        }
    }
}
