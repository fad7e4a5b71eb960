using Diagnostics.Logging;
using Microsoft.Extensions.Logging;
using Resources;

namespace JalbevioHelper;

/// <summary>
/// The program's logging: the information preset, writing to a file named by the start time and a
/// pointer file beside it. The console sink is off, since the screen belongs to the menu.
/// </summary>
internal static class LoggingConfiguration
{
    public static ILoggingBuilder ConfigureLogging(this ILoggingBuilder builder) => builder.AddInformationLogging(options =>
    {
        options.SetFileName(DateTimeOffset.Now.ToString(StringTable.Message42()) + StringTable.Message43());
        options.SetPointerFileName(StringTable.Message44());
        options.SetWriteToConsole(false);
    });
}
