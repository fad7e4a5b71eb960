/*
 * Reports an exception and a message at Error level through an injected ILogger, and attaches
 * optional key-value properties as a logging scope.
 */
using System;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;

namespace Diagnostics.Logging
{
    public sealed class LogStore : ILogStore
    {
        private readonly ILogger<LogStore> _logger;

        public LogStore(ILogger<LogStore> logger)
        {
            _logger = logger;
        }

        public void ReportException(Exception exception, string message, IReadOnlyDictionary<string, string> properties = null)
        {
            // With no properties the scope is null, and a using declaration on null does nothing.
            // Otherwise the scope ends when the method returns, after the entry has been logged.
            using var scope = properties is null
                ? default
                : _logger.BeginScope(properties.ToDictionary(pair => pair.Key, pair => (object?)pair.Value));

            _logger.LogError(exception, LogTexts.MessageTemplate(), message);
        }
    }
}
