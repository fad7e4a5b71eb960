namespace Diagnostics.Logging;

/// <summary>
/// Handed in by the library's caller through DI; the provider's loggers call each enricher on
/// every entry they write, after the scope properties are gathered.
/// </summary>
public interface ILogEnricher
{
    void Enrich(IDictionary<string, object?> properties);
}
