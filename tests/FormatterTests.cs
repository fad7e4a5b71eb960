using Diagnostics.Logging;
using Microsoft.Extensions.Logging;
using static Tests.TestSupport;

namespace Tests;

public class FormatterTests
{
    [Fact]
    public void FormatEntry_LaysOutBothFormats_WithTheExceptionOnTheNextLine()
    {
        LogFormatter formatter = new();
        Exception exception = new("bad");

        Assert.Equal("[2026-01-02 03:04:05.000] [Warning] [Orders] caf? ok", formatter.FormatEntry(Entry(LogLevel.Warning, "café ok"), LogFormat.Default));
        Assert.Equal("[03:04:05] C General: down" + Environment.NewLine + exception, formatter.FormatEntry(Entry(LogLevel.Critical, "down", category: " ", exception: exception), LogFormat.Compact));
    }

    [Fact]
    public void Helpers_ShortenCategories_SanitizeAndEscapeMessages()
    {
        Assert.Equal(["Orders", "A.B.", "Plain", "General"], new[] { "App.Orders", "A.B.", "Plain", "" }.Select(LogFormatter.ShortCategory));
        Assert.Equal("a->b ?\t", LogFormatter.Sanitize("a→b ü\t"));
        Assert.Equal("one\\r\\ntwo\\tthree?", LogFormatter.EscapeSpecialCharacters("one\r\ntwo\tthree€"));
        Assert.Equal(("Information", 'I', "None", 'N'), (LogFormatter.GetLevelName(LogLevel.Information), LogFormatter.GetLevelCode(LogLevel.Information), LogFormatter.GetLevelName(LogLevel.None), LogFormatter.GetLevelCode(LogLevel.None)));
    }

    [Fact]
    public void FormatException_PrefixesTheContext_OnlyWhenItIsNotBlank()
    {
        Exception exception = new("bad");

        Assert.Equal("Saving order: " + exception, LoggingExtensions.FormatException(exception, "Saving order"));
        Assert.Equal(exception.ToString(), LoggingExtensions.FormatException(exception, "  "));
    }
}
