namespace JalbevioHelper;

/// <summary>
/// implementacja serwisu do przechowywania stanu aplikcacji
/// </summary>
internal sealed class Session
{
    /// <summary>
    /// Each method below writes all four properties, so the state stays consistent. Content pages
    /// keep Verdict Unset, and InputError pages keep Content and DebugInfo null.
    /// </summary>
    public PageKind Page { get; set; }
    public string? Content { get; set; }
    public string? DebugInfo { get; set; }
    public InputVerdict Verdict { get; set; }

    /// <summary>
    /// Ustawia treść do wyświetlenia.
    /// </summary>
    /// <param name="content">Treść do wyświetlenia.</param>
    /// <param name="debugInfo">Dodatkowe informacje diagnostyczne.</param>
    public void SetPageContent(string content, string? debugInfo = null)
    {
        Page = PageKind.Content;
        Content = content;
        DebugInfo = debugInfo;
        Verdict = InputVerdict.Unset;
    }

    /// <summary>
    /// Ustawia wynik sprawdzenia danych użytkownika.
    /// </summary>
    /// <param name="verdict">Wynik sprawdzenia.</param>
    public void SetInputVerdict(InputVerdict verdict)
    {
        Page = PageKind.InputError;
        Verdict = verdict;
        Content = null;
        DebugInfo = null;
    }

    /// <summary>
    /// Resetuje stan aplikacji do początkowych wartości.
    /// </summary>
    public void Reset()
    {
        // These are the same values a new Session starts with.
        Page = PageKind.None;
        Verdict = InputVerdict.Unset;
        Content = null;
        DebugInfo = null;
    }
}
