/*
 * Resource texts of the formatter, the rolling file logger and the logging extensions: level
 * names, date-time formats, separators, escape pairs, file names and templates.
 */
namespace al;

internal static class at
{
    public static string E() => "General";
    public static string M() => ": ";
    public static string N() => "ERROR: ";
    public static string O() => "] ";
    public static string T() => " ";
    public static string U() => "yyyyMMdd-HHmmss";
    public static string X() => "Console";
    public static string Y() => ": ";
    public static string Z() => "] [";
    public static string aA() => "Debug";
    public static string aB() => "Warning";
    public static string aC() => "Critical";
    public static string aD() => "->";
    public static string aE() => "\\r";
    public static string aF() => "\\n";
    public static string aG() => "\\t";
    public static string aH() => "latest.txt";
    public static string aI() => "General";
    public static string aJ() => " [";
    public static string aa() => "Information";
    public static string ab() => "Error";
    public static string ac() => "None";
    public static string ad() => "\r";
    public static string ae() => "\n";
    public static string af() => "\t";
    public static string ag() => "fileNamePrefix";
    public static string ah() => "Log file: ";
    public static string ai() => "Log closed";
    public static string aj() => "Could not write the pointer file ";
    public static string m() => "WARNING: ";
    public static string n() => "[";
    public static string s() => "{Message}";
    public static string u() => ".log";
    public static string x() => "HH:mm:ss";
    public static string y() => "yyyy-MM-dd HH:mm:ss.fff";
    public static string z() => "Trace";
}
