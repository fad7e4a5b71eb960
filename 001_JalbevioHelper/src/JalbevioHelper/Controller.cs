using Microsoft.Extensions.Logging;
using Resources;

namespace JalbevioHelper;

/// <summary>
/// Runs the menu loop and owns the session state that decides what ShowMenu draws under the header.
/// </summary>
internal sealed class Controller
{
    private readonly ContentProvider _contentProvider;
    private readonly ConsoleView _consoleView;
    private readonly Session _session;
    private readonly ILogger<Controller> _logger;

    public Controller(
        ContentProvider contentProvider,
        ConsoleView consoleView,
        ILogger<Controller> logger)
    {
        _contentProvider = contentProvider;
        _consoleView = consoleView;
        _logger = logger;
        _session = new();
    }

    public void Run()
    {
        // Przywitanie
        _logger.LogInformation(StringTable.Message0());

        // The loop has no exit condition; the process ends through Environment.Exit in
        // HandleUserOption. An exception from one pass is logged and its message printed, and the
        // loop then starts the next pass.
        while (true)
        {
            try
            {
                // Wyświetl menu
                ShowMenu();

                // Pobierz wybór użytkownika
                ConsoleView.MenuChoice userOption = _consoleView.ReadChoice();
                _logger.LogInformation(StringTable.Message1(), userOption);

                // Przetwórz wybór użytkownika
                HandleUserOption(userOption);
            }
            // Przechwytuj wyjątki aplikacji, loguj je i wyświetlaj użytkownikowi
            catch (Exception ex)
            {
                _logger.LogError(ex, StringTable.Message2());
                _consoleView.ShowText(ex.Message);
            }
        }
    }

    /// <summary>
    /// Wyświetla menu aplikacji wraz z bieżącym stanem.
    /// </summary>
    private void ShowMenu()
    {
        _logger.LogDebug(StringTable.Message3(), _session.Page, _session.Verdict);

        // Wyświetl menu
        _consoleView.ClearScreen();
        _consoleView.ShowHeader();

        // Pokaż stan programu
        switch (_session.Page)
        {
            // A Content page whose Content is null falls through and shows only the header, as
            // PageKind.None does.
            case PageKind.Content when _session.Content is not null:
                _consoleView.ShowMessage(_session.Content, _session.DebugInfo);
                break;
            case PageKind.InputError:
                _consoleView.ShowStatus(GetStatusKind(_session.Verdict));
                break;
        }
    }

    /// <summary>
    /// Przetwarza wybór użytkownika i wykonuje odpowiednie działania.
    /// </summary>
    /// <param name="userOption">Opcja wybrana przez użytkownika.</param>
    private void HandleUserOption(ConsoleView.MenuChoice userOption)
    {
        switch (userOption)
        {
            case ConsoleView.MenuChoice.Option1:
                _logger.LogInformation(StringTable.Message4());
                LoadContent();
                break;
            case ConsoleView.MenuChoice.Option2:
                _logger.LogInformation(StringTable.Message5());
                CheckRemarks();
                break;
            case ConsoleView.MenuChoice.Quit:
                _logger.LogInformation(StringTable.Message6());
                _consoleView.ClearScreen();
                // Exit ends the process here, so the break is not reached and Run does not return
                // on this path.
                Environment.Exit(0);
                break;
            default:
                _logger.LogWarning(StringTable.Message7());
                // Any unmapped key drops the current page, so the next menu shows only the header.
                _session.Reset();
                break;
        }
    }

    /// <summary>
    /// Odczytuje treść i zapisuje ją do wyświetlenia.
    /// </summary>
    private void LoadContent()
    {
        _logger.LogDebug(StringTable.Message8());

        // Odczyt treści
        string content = _contentProvider.ReadContent();

        // Ustawienie treści do wyświetlenia
        _session.SetPageContent(content, null);

        _logger.LogInformation(StringTable.Message9(), content.Length);
    }

    /// <summary>
    /// Pobiera uwagi od użytkownika i sprawdza ich poprawność.
    /// </summary>
    private void CheckRemarks()
    {
        // Pobranie treści dodatkowej uwagi od użytkownika
        string? remarks = _consoleView.PromptForInput();
        _consoleView.ClearScreen();

        // Only whether remarks were given and their length are logged, never the text itself.
        _logger.LogDebug(StringTable.Message10(), !string.IsNullOrWhiteSpace(remarks), remarks?.Length ?? 0);

        // The || short-circuits, so null or blank input is Invalid without calling
        // ValidatePolishLanguage. The validator therefore only receives text with at least one
        // non-whitespace character.
        InputVerdict verdict = string.IsNullOrWhiteSpace(remarks) ||
                 !_contentProvider.ValidatePolishLanguage(remarks)
                 ? InputVerdict.Invalid
                 : InputVerdict.Valid;

        // Zapis wyniku sprawdzenia
        _session.SetInputVerdict(verdict);

        _logger.LogInformation(StringTable.Message11(), verdict);
    }

    /// <summary>
    /// Mapuje wynik sprawdzenia danych na odpowiadający mu rodzaj komunikatu.
    /// </summary>
    /// <param name="verdict">Wynik sprawdzenia danych użytkownika.</param>
    /// <returns>Rodzaj komunikatu do wyświetlenia.</returns>
    private static ConsoleView.StatusKind GetStatusKind(InputVerdict verdict)
    {
        // Unset maps to None, for which ShowStatus prints nothing.
        return verdict switch
        {
            InputVerdict.Valid => ConsoleView.StatusKind.Primary,
            InputVerdict.Invalid => ConsoleView.StatusKind.Secondary,
            _ => ConsoleView.StatusKind.None
        };
    }
}
