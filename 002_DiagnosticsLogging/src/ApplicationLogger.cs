/*
 * Forwards IApplicationLogger calls to an injected ILogger, passing each message as the one
 * argument of the LogTexts template; LogInformation and LogMessage both log at Information, and
 * LogFailure logs at Error with its optional exception.
 */
using Microsoft.Extensions.Logging;

namespace Diagnostics.Logging;

public sealed class ApplicationLogger : IApplicationLogger
{
    private readonly ILogger<ApplicationLogger> logger;

    public ApplicationLogger(ILogger<ApplicationLogger> logger)
    {
        this.logger = logger;
    }

    public void LogInformation(string message)
    {
        logger.LogInformation(LogTexts.MessageTemplate(), message);
    }

    public void LogMessage(string message)
    {
        logger.LogInformation(LogTexts.MessageTemplate(), message);
    }

    public void LogFailure(string message, Exception? exception = null)
    {
        logger.LogError(exception, LogTexts.MessageTemplate(), message);
    }
}
