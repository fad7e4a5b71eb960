/*
 * Wires the logging library into a service collection or a logging builder. Both setup paths build
 * one LoggerOptions from the caller's callback and register it as a singleton alongside a
 * formatter, buffers, stores and writers. They also register a composite sink whose parts are
 * chosen from those options when it is first resolved. AddConfiguredLogging additionally clears
 * existing providers, sets the builder's minimum level and adds the CategorizedLoggerProvider fed
 * from the container, while AddLoggingServices registers no provider. The Debug, Information and
 * Console presets set options first and run the caller's callback last, so callers can override
 * any preset.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Logging;

namespace Diagnostics.Logging;

public static class LoggingExtensions
{
    public static IServiceCollection AddLoggingServices(this IServiceCollection services, Action<LoggerOptions>? configure = null)
    {
        LoggerOptions options;
        options = CreateOptions(configure);
        services.AddSingleton(options);
        services.AddSingleton<ILogFormatter, LogFormatter>();
        services.AddSingleton<ILogBuffer>(_ => new InMemoryLogBuffer());
        services.AddSingleton<ILogWriter>(_ => new LogWriterBuffer(100));
        services.AddSingleton<IApplicationLogger, ApplicationLogger>();
        services.AddSingleton<ILogStore, LogStore>();
        services.AddSingleton<ILogTarget, LogTarget>();
        services.AddSingleton<ILogSink>(provider => CreateCompositeSink(provider, options));
        ReplaceGenericLogger(services, options);
        return services;
    }

    public static ILoggingBuilder AddConfiguredLogging(this ILoggingBuilder builder, Action<LoggerOptions>? configure = null)
    {
        LoggerOptions options;
        // Clearing first removes every provider added to this builder before this call.
        builder.ClearProviders();
        options = CreateOptions(configure);
        // The builder's own filter uses the same minimum as the options, so both level checks
        // agree.
        builder.SetMinimumLevel(options.GetMinimumLevel());
        builder.Services.AddSingleton(options);
        builder.Services.AddSingleton<ILogFormatter, LogFormatter>();
        builder.Services.AddSingleton<ILogBuffer>(_ => new InMemoryLogBuffer());
        builder.Services.AddSingleton<ILogWriter>(_ => new LogWriterBuffer(100));
        builder.Services.AddSingleton<IApplicationLogger, ApplicationLogger>();
        builder.Services.AddSingleton<ILogStore, LogStore>();
        builder.Services.AddSingleton<ILogTarget, LogTarget>();
        builder.Services.AddSingleton<ILogSink>(provider => CreateCompositeSink(provider, options));
        ReplaceGenericLogger(builder.Services, options);
        // The provider pulls the sink, options, enrichers and category registrations from the
        // container, so enrichers and registrations added anywhere in the collection are picked
        // up.
        builder.Services.AddSingleton<ILoggerProvider>(provider => new CategorizedLoggerProvider(provider.GetRequiredService<ILogSink>(), provider.GetRequiredService<LoggerOptions>(), provider.GetServices<ILogEnricher>(), provider.GetServices<ICategoryRegistration>()));
        return builder;
    }

    public static ILoggingBuilder AddDebugLogging(this ILoggingBuilder builder, Action<LoggerOptions>? configure = null) => builder.AddConfiguredLogging(options =>
    {
        options.SetMinimumLevel(LogLevel.Debug);
        options.SetRedactSensitive(false);
        options.SetReplaceGenericLogger(true);
        options.SetWriteToBuffer(true);
        options.SetWriteToFile(true);
        options.SetWriteToDebug(true);
        configure?.Invoke(options);
    });

    public static ILoggingBuilder AddInformationLogging(this ILoggingBuilder builder, Action<LoggerOptions>? configure = null) => builder.AddConfiguredLogging(options =>
    {
        options.SetMinimumLevel(LogLevel.Information);
        options.SetRedactSensitive(true);
        options.SetReplaceGenericLogger(false);
        options.SetWriteToBuffer(true);
        options.SetWriteToFile(true);
        options.SetWriteToConsole(true);
        configure?.Invoke(options);
    });

    public static ILoggingBuilder AddConsoleLogging(this ILoggingBuilder builder, bool useDebugLevel, Action<LoggerOptions>? configure = null) => builder.AddInformationLogging(options =>
    {
        // This runs inside AddInformationLogging's callback, after the information presets, so it
        // turns off the buffer and file sinks they enabled; the caller's configure still runs
        // last.
        options.DefaultCategory = LogTexts.ConsoleCategory();
        options.SetMinimumLevel(useDebugLevel ? LogLevel.Debug : LogLevel.Information);
        options.SetWriteToBuffer(false);
        options.SetWriteToFile(false);
        configure?.Invoke(options);
    });

    public static ILoggerFactory CreateLoggerFactory(Action<LoggerOptions>? configure = null) => LoggerFactory.Create(factory => factory.AddInformationLogging(configure));

    /// <summary>
    /// A blank or missing context gives just the exception text.
    /// </summary>
    public static string FormatException(Exception exception, string? context = null) => string.IsNullOrWhiteSpace(context) ? exception.ToString() : $"{context}{LogTexts.ExceptionSeparator()}{exception}";

    private static LoggerOptions CreateOptions(Action<LoggerOptions>? configure)
    {
        LoggerOptions options;
        options = new LoggerOptions();
        configure?.Invoke(options);
        return options;
    }

    private static ILogSink CreateCompositeSink(IServiceProvider provider, LoggerOptions options)
    {
        ILogFormatter formatter;
        List<ILogSink> sinks;
        formatter = provider.GetRequiredService<ILogFormatter>();
        sinks = [];
        // Sinks are added in a fixed order: console, file, debug, buffer. The buffer is the
        // ILogBuffer singleton from the container, so entries it receives can be read back through
        // ILogBuffer.
        if (options.GetWriteToConsole())
        {
            sinks.Add(new ConsoleLogSink(formatter));
        }
        if (options.GetWriteToFile())
        {
            sinks.Add(new FileLogSink(formatter, options));
        }
        if (options.GetWriteToDebug())
        {
            sinks.Add(new DebugLogSink(formatter, options));
        }
        if (options.GetWriteToBuffer())
        {
            sinks.Add(provider.GetRequiredService<ILogBuffer>());
        }
        return new CompositeLogSink(sinks);
    }

    private static void ReplaceGenericLogger(IServiceCollection services, LoggerOptions options)
    {
        // When replacement is off, the container's existing ILogger<> registration is kept.
        if (!options.GetReplaceGenericLogger())
        {
            return;
        }
        // Replace removes the first ILogger<> descriptor and adds CategoryLogger<> in its place as
        // a singleton.
        services.Replace(ServiceDescriptor.Singleton(typeof(Microsoft.Extensions.Logging.ILogger<>), typeof(CategoryLogger<>)));
    }
}
