/*
 * Provides a typed ILogger whose category comes from the category registrations instead of from
 * the type name. The constructor works out the category once and creates an inner logger from the
 * factory. Every logging member then forwards to that inner logger unchanged.
 */
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Diagnostics.Logging
{
    public sealed class CategoryLogger<T> : Microsoft.Extensions.Logging.ILogger<T>, Microsoft.Extensions.Logging.ILogger
    {
        private readonly Microsoft.Extensions.Logging.ILogger _inner;

        public CategoryLogger(
            ILoggerFactory factory,
            LoggerOptions settings,
            IEnumerable<ICategoryRegistration> routes)
        {
            // Only the exact type matches, not base types or interfaces, and the last match wins.
            // Registering X under A and then under B gives B. With no match, or a blank name, the
            // logger falls back to DefaultCategory.
            var route = routes
                .LastOrDefault(registration => registration.GetServiceType() == typeof(T))
                ?.GetName();

            _inner = factory.CreateLogger(
                string.IsNullOrWhiteSpace(route)
                    ? settings.DefaultCategory
                    : route);
        }

        public IDisposable? BeginScope<TState>(TState state) =>
            _inner.BeginScope(state);

        public bool IsEnabled(Microsoft.Extensions.Logging.LogLevel logLevel) =>
            _inner.IsEnabled(logLevel);

        public void Log<TState>(
            Microsoft.Extensions.Logging.LogLevel logLevel,
            EventId eventId,
            TState state,
            Exception? exception,
            Func<TState, Exception?, string> formatter)
        {
            _inner.Log(logLevel, eventId, state, exception, formatter);
        }
    }
}
