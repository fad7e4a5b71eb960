using Resources;

namespace JalbevioHelper;

/// <summary>
/// Wraps all console input and output used by the menu.
/// </summary>
internal sealed class ConsoleView
{
    /// <summary>
    /// Wyświetla nagłówek menu głównego aplikacji z dostępnymi opcjami.
    /// </summary>
    public void ShowHeader()
    {
        Console.WriteLine(StringTable.Message12());
        Console.WriteLine(StringTable.Message13());
        Console.WriteLine(StringTable.Message14());
        Console.WriteLine(StringTable.Message15());
    }

    /// <summary>
    /// Wyświetla komunikat użytkownikowi wraz z opcjonalnymi informacjami diagnostycznymi.
    /// </summary>
    /// <param name="message">Wiadomość do wyświetlenia.</param>
    /// <param name="debugInfo">Dodatkowe informacje diagnostyczne.</param>
    public void ShowMessage(string message, string? debugInfo = null)
    {
        Console.WriteLine(StringTable.Message16() + message + StringTable.Message17());

        // A null debugInfo prints nothing, while an empty string still prints an empty line.
        if (debugInfo is not null)
        {
            Console.WriteLine(debugInfo);
        }
    }

    /// <summary>
    /// Wyświetla komunikat o stanie użytkownikowi.
    /// </summary>
    /// <param name="statusKind">Rodzaj komunikatu.</param>
    public void ShowStatus(StatusKind statusKind)
    {
        string infoMessage = statusKind switch
        {
            StatusKind.Primary => StringTable.Message18(),
            StatusKind.Secondary => StringTable.Message19(),
            _ => string.Empty
        };

        // An unmapped kind gives an empty string, so nothing is printed, not even the prefix.
        if (!string.IsNullOrEmpty(infoMessage))
        {
            Console.WriteLine(StringTable.Message20() + infoMessage + StringTable.Message17());
        }
    }

    /// <summary>
    /// Pobiera opcję wybraną przez użytkownika na podstawie naciśniętego klawisza.
    /// </summary>
    /// <returns>
    /// Wartość <see cref="MenuChoice"/> odpowiadająca naciśniętemu klawiszowi 
    /// lub <see cref="MenuChoice.None"/> gdy klawisz nie pasuje do żadnej opcji.
    /// </returns>
    public MenuChoice ReadChoice()
    {
        Console.Write(StringTable.Message21());

        // ReadKey echoes the pressed key. ConsoleKey ignores Shift, so q and Q both quit.
        // Number-pad keys report NumPad1 and NumPad2, not D1 and D2, and give None.
        ConsoleKey userInput = Console.ReadKey().Key;

        return userInput switch
        {
            ConsoleKey.D1 => MenuChoice.Option1,
            ConsoleKey.D2 => MenuChoice.Option2,
            ConsoleKey.Q => MenuChoice.Quit,
            _ => MenuChoice.None
        };
    }

    /// <summary>
    /// Pobiera dodatkowe uwagi od użytkownika.
    /// </summary>
    /// <returns>Wprowadzony tekst lub null, gdy brak danych wejściowych.</returns>
    public string? PromptForInput()
    {
        Console.Clear();
        Console.Write(StringTable.Message22());

        // ReadLine returns null at end of input, for example once redirected input is used up. The
        // caller treats that as Invalid.
        return Console.ReadLine();
    }

    /// <summary>
    /// Czyści konsolę.
    /// </summary>
    public void ClearScreen()
    {
        Console.Clear();
    }

    /// <summary>
    /// Wyświetla podany tekst.
    /// </summary>
    /// <param name="text">Tekst do wyświetlenia.</param>
    public void ShowText(string text)
    {
        Console.WriteLine(text);
    }

    /// <summary>
    /// Opcje użytkownika dostępne w menu.
    /// </summary>
    public enum MenuChoice
    {
        /// <summary>
        /// Nie wybrano żadnej opcji
        /// </summary>
        None = 0,

        /// <summary>
        /// Pierwsza opcja menu
        /// </summary>
        Option1 = 1,

        /// <summary>
        /// Druga opcja menu
        /// </summary>
        Option2 = 2,

        /// <summary>
        /// Zakończenie działania programu.
        /// </summary>
        Quit = 3,
    }

    /// <summary>
    /// Rodzaj komunikatu o stanie.
    /// </summary>
    public enum StatusKind
    {
        /// <summary>
        /// None makes ShowStatus print nothing.
        /// </summary>
        None = 0,
        Primary = 1,
        Secondary = 2,
    }
}
