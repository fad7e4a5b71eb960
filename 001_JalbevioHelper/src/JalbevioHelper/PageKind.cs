namespace JalbevioHelper;

/// <summary>
/// Rodzaj strony wyświetlanej pod menu.
/// </summary>
internal enum PageKind
{
    /// <summary>
    /// Brak treści do wyświetlenia.
    /// </summary>
    None = 0,

    /// <summary>
    /// Wyświetlenie odczytanej treści.
    /// </summary>
    Content = 1,

    /// <summary>
    /// Wyświetlenie wyniku sprawdzenia danych użytkownika.
    /// </summary>
    InputError = 2,
}
