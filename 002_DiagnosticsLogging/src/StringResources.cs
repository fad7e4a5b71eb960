/*
 * The library's resource texts: labels of the ToString forms, parameter names, default option
 * values, the file sink's names and formats, and the markers and templates of the loggers.
 */
using Diagnostics.Logging;

namespace App.Strings
{
    internal static class StringResources
    {
        public static string ResourceText00() => "ICategoryRegistration";
        public static string ResourceText01() => " { ";
        public static string ResourceText02() => "Type = ";
        public static string ResourceText03() => ", Category = ";
        public static string ResourceText04() => "category";
        public static string ResourceText05() => "types";
        public static string ResourceText06() => "key";
        public static string ResourceText07() => LoggerOptions.InternalDeviceMarker;
        public static string ResourceText08() => "Application";
        public static string ResourceText09() => "Application";
        public static string ResourceText10() => "password";
        public static string ResourceText11() => "secret";
        public static string ResourceText12() => "token";
        public static string ResourceText13() => "apiKey";
        public static string ResourceText14() => "authorization";
        public static string ResourceText15() => "connectionString";
        public static string ResourceText16() => "LogEntry";
        public static string ResourceText17() => "Timestamp = ";
        public static string ResourceText18() => ", Level = ";
        public static string ResourceText19() => ", EventId = ";
        public static string ResourceText20() => ", Message = ";
        public static string ResourceText21() => ", Exception = ";
        public static string ResourceText22() => ", Scopes = ";
        public static string ResourceText23() => ", Properties = ";
        public static string ResourceText25() => "WARNING: ";
        public static string ResourceText26() => "ERROR: ";
        public static string ResourceText27() => "[";
        public static string ResourceText28() => "] ";
        public static string ResourceText29() => "START";
        public static string ResourceText30() => "STOP";
        public static string ResourceText31() => "Completed";
        public static string ResourceText32() => "PAUSE";
        public static string ResourceText33() => "RESUME";
        public static string ResourceText34() => "CANCEL";
        public static string ResourceText35() => "State";
        public static string ResourceText36() => "Outcome";
        public static string ResourceText37() => "{Message}";
        public static string ResourceText38() => ": ";
        public static string ResourceText39() => "{Message}";
        public static string ResourceText40() => "yyyyMMdd-HHmmss";
        public static string ResourceText41() => ".log";
        public static string ResourceText42() => "ENC:";
        public static string ResourceText43() => "DiagnosticsLogging";
        public static string ResourceText44() => "logs";
    }
}
