using System.Runtime.InteropServices;

namespace JalbevioHelper;

/// <summary>
/// The content of this machine, read from it at each start: its name and the runtime it runs on.
/// </summary>
internal sealed class Content
{
    private readonly string _primary = Environment.MachineName;
    private readonly string _secondary = RuntimeInformation.RuntimeIdentifier;

    public string GetPrimary() => _primary;

    public string GetSecondary() => _secondary;

    public override string ToString() => _primary + '/' + _secondary;
}
