namespace JalbevioHelper;

/// <summary>
/// Wynik sprawdzenia danych podanych przez użytkownika.
/// </summary>
internal enum InputVerdict
{
    /// <summary>
    /// Brak wyniku.
    /// </summary>
    Unset = 0,

    /// <summary>
    /// Dane poprawne.
    /// </summary>
    Valid = 1,

    /// <summary>
    /// Dane niepoprawne.
    /// </summary>
    Invalid = 2,
}
