using Microsoft.Extensions.Logging;
using Resources;

namespace JalbevioHelper;

/// <summary>
/// Starts logging, builds the services and runs the menu. Anything thrown during start-up, or
/// escaping Run, is logged as critical and then shown as a crash notice.
/// </summary>
internal static class Bootstrapper
{
    private static void Main()
    {
        using ILoggerFactory loggerFactory = LoggerFactory.Create(static builder => builder.ConfigureLogging());

        ILogger logger = loggerFactory.CreateLogger(StringTable.Message31());

        try
        {
            logger.LogInformation(StringTable.Message32());

            // Inicjalizuj serwisy
            ContentProvider contentProvider = AppStartup.CreateContentProvider(loggerFactory);
            ConsoleView consoleView = new();

            // Zainicjalizuj aplikację
            logger.LogDebug(StringTable.Message33());
            Controller controller = new(contentProvider, consoleView, loggerFactory.CreateLogger<Controller>());

            // Uruchom aplikację
            controller.Run();

            logger.LogInformation(StringTable.Message34());
        }
        catch (Exception ex)
        {
            // Logged before the console calls below, so the failure is recorded even if they throw
            // or no key is ever pressed.
            logger.LogCritical(ex, StringTable.Message35());
            LogErrorAndExit(ex);
        }
    }

    /// <summary>
    /// Wyświetla komunikat błędu i kończy działanie programu po naciśnięciu klawisza.
    /// </summary>
    /// <param name="ex">Wyjątek, który spowodował zakończenie programu.</param>
    private static void LogErrorAndExit(Exception ex)
    {
        Console.Clear();
        Console.WriteLine(StringTable.Message36());
        Console.WriteLine();
        Console.WriteLine(StringTable.Message37());
        // Waits for a key so the notice stays visible, then Exit(1) ends the process with a
        // failure code.
        Console.ReadKey();
        Environment.Exit(1);
    }
}
