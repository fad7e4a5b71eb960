using Microsoft.Extensions.Logging;
using Resources;

namespace JalbevioHelper;

/// <summary>
/// Joins the content of this machine, its reader and the logger into a <see cref="ContentProvider"/>.
/// </summary>
internal static class AppStartup
{
    public static ContentProvider CreateContentProvider(ILoggerFactory loggerFactory)
    {
        ILogger logger = loggerFactory.CreateLogger(StringTable.Message38());
        logger.LogInformation(StringTable.Message39());

        Content content = new();
        logger.LogInformation(StringTable.Message40(), content.GetPrimary(), content.GetSecondary());

        ContentReader reader = new();
        logger.LogInformation(StringTable.Message41());

        return new ContentProvider(content, reader, loggerFactory.CreateLogger<ContentProvider>());
    }
}
