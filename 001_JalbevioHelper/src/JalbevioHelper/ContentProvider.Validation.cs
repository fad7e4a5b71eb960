using Microsoft.Extensions.Logging;
using Resources;

namespace JalbevioHelper;

internal sealed partial class ContentProvider
{
    private readonly Content _content;
    private readonly ContentReader _reader;

    public ContentProvider(Content content, ContentReader reader, ILogger<ContentProvider> logger)
    {
        _content = content;
        _reader = reader;
        _logger = logger;

        _logger.LogInformation(StringTable.Message23(), content.GetPrimary(), content.GetSecondary());
    }

    /// <summary>
    /// Sprawdza, czy podany tekst, bez otaczających spacji, jest treścią tego komputera.
    /// </summary>
    /// <param name="input">Tekst podany przez użytkownika.</param>
    /// <returns>true, gdy tekst zgadza się z treścią.</returns>
    public bool ValidatePolishLanguage(string input)
    {
        if (string.IsNullOrWhiteSpace(input))
        {
            _logger.LogWarning(StringTable.Message27());
            return false;
        }

        _logger.LogDebug(StringTable.Message28(), input.Length);

        bool isValid = string.Equals(input.Trim(), _reader.Read(_content), StringComparison.Ordinal);

        _logger.LogInformation(StringTable.Message29(), isValid);

        return isValid;
    }
}
