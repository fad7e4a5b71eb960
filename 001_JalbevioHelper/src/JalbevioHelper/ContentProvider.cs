using Microsoft.Extensions.Logging;
using Resources;

namespace JalbevioHelper;

/// <summary>
/// Serwis dostarczający treść do wyświetlenia.
/// </summary>
internal sealed partial class ContentProvider
{
    private readonly ILogger<ContentProvider> _logger;

    /// <summary>
    /// Odczytuje treść.
    /// </summary>
    /// <returns>Odczytana treść.</returns>
    public string ReadContent()
    {
        // Every call reads through _reader again. The result is not kept here; Controller stores
        // it in the session.
        _logger.LogDebug(StringTable.Message24());

        string content = _reader.Read(_content);

        _logger.LogInformation(StringTable.Message25(), content.Length);

        return content;
    }

    /// <summary>
    /// Zwraca treść w postaci tekstu.
    /// </summary>
    public string GetContentText()
    {
        _logger.LogDebug(StringTable.Message26());

        return _content.ToString();
    }

    /// <summary>
    /// Zwraca parę elementów treści.
    /// </summary>
    public (string, string) GetContentPair()
    {
        _logger.LogDebug(StringTable.Message30());

        return (_content.GetPrimary(), _content.GetSecondary());
    }
}
