/*
 * Reports process state changes (start, stop, pause, resume and cancel) through an injected
 * ILogger. Each public method picks a log level and a marker text and hands them to Write. Write
 * opens a scope that carries the marker and an optional outcome, then logs the message inside it,
 * so providers that record scopes can tell the kinds of change apart.
 */
using System.Collections.Generic;
using App.Strings;
using Microsoft.Extensions.Logging;

namespace Diagnostics.Logging
{
    public sealed class LogTarget : ILogTarget
    {
        private readonly ILogger<LogTarget> _logger;

        public LogTarget(ILogger<LogTarget> logger)
        {
            _logger = logger;
        }

        public void Start(string message)
        {
            Write(
                Microsoft.Extensions.Logging.LogLevel.Information,
                StringResources.StartMarker(),
                message);
        }

        public void Stop(string message)
        {
            // Stop is the only method that passes an outcome; the others leave it null in the
            // scope.
            Write(
                Microsoft.Extensions.Logging.LogLevel.Information,
                StringResources.StopMarker(),
                message,
                StringResources.CompletedOutcome());
        }

        public void Pause(string message)
        {
            Write(
                Microsoft.Extensions.Logging.LogLevel.Warning,
                StringResources.PauseMarker(),
                message);
        }

        public void Resume(string message)
        {
            Write(
                Microsoft.Extensions.Logging.LogLevel.Information,
                StringResources.ResumeMarker(),
                message);
        }

        public void Cancel(string message)
        {
            Write(
                Microsoft.Extensions.Logging.LogLevel.Debug,
                StringResources.CancelMarker(),
                message);
        }

        private void Write(
            Microsoft.Extensions.Logging.LogLevel level,
            string marker,
            string message,
            string? outcome = null)
        {
            // The marker key is the same resource text that the console sink looks up in entry
            // properties when it chooses its short format.
            var scope = new Dictionary<string, object?>
            {
                [StringResources.StateKey()] = marker,
                [StringResources.OutcomeKey()] = outcome
            };

            using (_logger.BeginScope(scope))
            {
                // The message is passed as an argument to a fixed template, not as the template
                // itself, so braces inside it are not read as placeholders.
                _logger.Log(level, LogTexts.MessageTemplate(), message);
            }
        }
    }
}
