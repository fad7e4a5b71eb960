using JalbevioHelper;
using Microsoft.Extensions.Logging;

namespace Tests;

public class ProgramTests
{
    [Fact]
    public void ReadContent_IsAcceptedByValidation_WhileOtherAndBlankTextAreNot()
    {
        using ILoggerFactory loggerFactory = LoggerFactory.Create(_ => { });
        ContentProvider contentProvider = AppStartup.CreateContentProvider(loggerFactory);

        string content = contentProvider.ReadContent();

        Assert.Equal(Environment.MachineName, contentProvider.GetContentPair().Item1);
        Assert.NotEqual(contentProvider.GetContentText(), content);
        Assert.Equal(content, AppStartup.CreateContentProvider(loggerFactory).ReadContent());
        Assert.True(contentProvider.ValidatePolishLanguage(" " + content + " "));
        Assert.False(contentProvider.ValidatePolishLanguage(content + "x"));
        Assert.False(contentProvider.ValidatePolishLanguage("   "));
    }
}
