/*
 * The library's resource texts: labels of the ToString forms, parameter names, default option
 * values, the file sink's prefix and folder names, and the markers of LogTarget.
 */
using Diagnostics.Logging;

namespace App.Strings
{
    internal static class StringResources
    {
        public static string RegistrationTypeName() => "ICategoryRegistration";
        public static string OpeningBrace() => " { ";
        public static string TypeLabel() => "Type = ";
        public static string CategoryLabel() => ", Category = ";
        public static string CategoryParameter() => "category";
        public static string TypesParameter() => "types";
        public static string KeyParameter() => "key";
        public static string InternalDeviceVariable() => LoggerOptions.InternalDeviceMarker;
        public static string DefaultLogDirectory() => "Application";
        public static string DefaultCategory() => "Application";
        public static string SensitiveKeyPassword() => "password";
        public static string SensitiveKeySecret() => "secret";
        public static string SensitiveKeyToken() => "token";
        public static string SensitiveKeyApiKey() => "apiKey";
        public static string SensitiveKeyAuthorization() => "authorization";
        public static string SensitiveKeyConnectionString() => "connectionString";
        public static string EntryTypeName() => "LogEntry";
        public static string TimestampLabel() => "Timestamp = ";
        public static string LevelLabel() => ", Level = ";
        public static string EventIdLabel() => ", EventId = ";
        public static string MessageLabel() => ", Message = ";
        public static string ExceptionLabel() => ", Exception = ";
        public static string ScopesLabel() => ", Scopes = ";
        public static string PropertiesLabel() => ", Properties = ";
        public static string StartMarker() => "START";
        public static string StopMarker() => "STOP";
        public static string CompletedOutcome() => "Completed";
        public static string PauseMarker() => "PAUSE";
        public static string ResumeMarker() => "RESUME";
        public static string CancelMarker() => "CANCEL";
        public static string StateKey() => "State";
        public static string OutcomeKey() => "Outcome";
        public static string MarkerSeparator() => ": ";
        public static string EncryptedLinePrefix() => "ENC:";
        public static string ApplicationDataFolder() => "DiagnosticsLogging";
        public static string LogsFolder() => "logs";
    }
}
