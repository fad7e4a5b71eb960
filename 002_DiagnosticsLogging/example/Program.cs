// The library's example: registers logging as a caller does, logs through the library's services,
// then prints what the buffer kept and the file the file sink wrote.
using Diagnostics.Logging;
using Microsoft.Extensions.DependencyInjection;

string directory = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "diagnostics-logging-example");
const string PointerFileName = "latest.txt";

ServiceCollection services = new();
services.AddLogging(builder => builder.AddDebugLogging(options =>
{
    options.SetDirectory(directory);
    options.SetPointerFileName(PointerFileName);
}));
services.AddServiceRegistrations("Example", typeof(LogTarget), typeof(LogStore), typeof(ApplicationLogger));

using (ServiceProvider provider = services.BuildServiceProvider())
{
    ILogTarget target = provider.GetRequiredService<ILogTarget>();
    ILogStore store = provider.GetRequiredService<ILogStore>();
    IApplicationLogger application = provider.GetRequiredService<IApplicationLogger>();

    target.Start("Example started");
    application.LogInformation("Working in " + directory);
    store.ReportException(new InvalidOperationException("Sample failure"), "A handled error", new Dictionary<string, string> { ["step"] = "demo" });
    target.Stop("Example finished");

    ILogFormatter formatter = provider.GetRequiredService<ILogFormatter>();
    Console.WriteLine();
    Console.WriteLine("Kept in the buffer:");
    foreach (LogEntry entry in provider.GetRequiredService<ILogBuffer>().GetEntries())
    {
        Console.WriteLine(formatter.FormatEntry(entry, LogFormat.Compact));
    }
}

string logFile = File.ReadAllText(Path.Combine(directory, PointerFileName));
Console.WriteLine();
Console.WriteLine("The file sink wrote " + logFile + ":");
Console.WriteLine(File.ReadAllText(logFile));
