/*
 * Holds the settings shared by the logging parts: the category fallback, level and layout
 * switches, file location and naming, encryption, color and redaction. The values are plain fields
 * with getter and setter methods, and the constructor sets their defaults. The encryption key can
 * only be set through two methods that check it first. The file sink, the console sink and the
 * category logger read these values when they are built or on each write.
 */
using System;
using System.Collections.Generic;
using App.Strings;
using Microsoft.Extensions.Logging;

namespace Diagnostics.Logging
{
    public sealed class LoggerOptions
    {
        public const string InternalDeviceMarker =
            "JALBEVIO_INTERNAL_DEVICE";

        private string logDirectory;
        private string defaultCategory;
        private bool verbose;
        private LogLevel minimumLevel;
        private bool includeScopes;
        private bool includeTimestamp;
        private bool includeCategory;
        private bool includeLevel;
        private string directory;
        private string fileName;
        private string pointerFileName;
        private string encryptionKey;
        private bool useColors;
        private bool redactSensitive;
        /// <summary>
        /// The list reference is fixed, but its contents can still be changed through
        /// SensitiveKeys.
        /// </summary>
        private readonly IList<string> sensitiveKeys;
        private bool writeToConsole;
        private bool writeToFile;
        private bool writeToDebug;
        private bool writeToBuffer;
        private bool replaceGenericLogger;
        /// <summary>
        /// Fixed like sensitiveKeys; callers change its contents through ExcludedCategories.
        /// </summary>
        private readonly IList<string> excludedCategories = new List<string>();

        /// <summary>
        /// The file sink uses this to build a folder under application data, and only when
        /// GetDirectory is blank.
        /// </summary>
        public string LogDirectory
        {
            get => logDirectory;
            set => logDirectory = value;
        }

        /// <summary>
        /// The category that category loggers use when no registration names one for their type.
        /// </summary>
        public string DefaultCategory
        {
            get => defaultCategory;
            set => defaultCategory = value;
        }

        public bool GetVerbose() => verbose;

        public void SetVerbose(bool value) => verbose = value;

        public LogLevel GetMinimumLevel() => minimumLevel;

        public void SetMinimumLevel(LogLevel value) => minimumLevel = value;

        public bool GetIncludeScopes() => includeScopes;

        public void SetIncludeScopes(bool value) => includeScopes = value;

        public bool GetIncludeTimestamp() => includeTimestamp;

        public void SetIncludeTimestamp(bool value) => includeTimestamp = value;

        public bool GetIncludeCategory() => includeCategory;

        public void SetIncludeCategory(bool value) => includeCategory = value;

        public bool GetIncludeLevel() => includeLevel;

        public void SetIncludeLevel(bool value) => includeLevel = value;

        /// <summary>
        /// When set, this takes precedence over LogDirectory in the file sink.
        /// </summary>
        public string GetDirectory() => directory;

        public void SetDirectory(string value) => directory = value;

        public string GetFileName() => fileName;

        public void SetFileName(string value) => fileName = value;

        public string GetPointerFileName() => pointerFileName;

        public void SetPointerFileName(string value) => pointerFileName = value;

        public string GetEncryptionKey() => encryptionKey;

        /// <summary>
        /// Private, so only the two checking methods below can set the key.
        /// </summary>
        private void SetEncryptionKey(string value) => encryptionKey = value;

        public bool GetUseColors() => useColors;

        public void SetUseColors(bool value) => useColors = value;

        public bool GetRedactSensitive() => redactSensitive;

        public void SetRedactSensitive(bool value) => redactSensitive = value;

        public IList<string> SensitiveKeys => sensitiveKeys;

        public bool GetWriteToConsole() => writeToConsole;

        public void SetWriteToConsole(bool value) => writeToConsole = value;

        public bool GetWriteToFile() => writeToFile;

        public void SetWriteToFile(bool value) => writeToFile = value;

        public bool GetWriteToDebug() => writeToDebug;

        public void SetWriteToDebug(bool value) => writeToDebug = value;

        public bool GetWriteToBuffer() => writeToBuffer;

        public void SetWriteToBuffer(bool value) => writeToBuffer = value;

        /// <summary>
        /// When on, ILogger&lt;T&gt; resolves to CategoryLogger&lt;T&gt;, whose category comes from
        /// the registrations.
        /// </summary>
        public bool GetReplaceGenericLogger() => replaceGenericLogger;

        public void SetReplaceGenericLogger(bool value) => replaceGenericLogger = value;

        /// <summary>
        /// Categories the provider's loggers drop, by prefix or by last segment. Empty by default.
        /// </summary>
        public IList<string> ExcludedCategories => excludedCategories;

        /// <summary>
        /// Uses the given key only while the environment variable named by the resource text is
        /// unset. If that variable is set, even to an empty value, the key is cleared and file
        /// encryption is off; this also replaces any key set earlier.
        /// </summary>
        public void SetEncryptionKeyFallback(string key)
        {
            ArgumentException.ThrowIfNullOrWhiteSpace(
                key,
                StringResources.KeyParameter());

            SetEncryptionKey(
                Environment.GetEnvironmentVariable(
                    StringResources.InternalDeviceVariable()) is null
                    ? key
                    : null);
        }

        /// <summary>
        /// Always sets the key, whatever the environment variable holds.
        /// </summary>
        public void SetEncryptionKeyExplicit(string key)
        {
            ArgumentException.ThrowIfNullOrWhiteSpace(
                key,
                StringResources.KeyParameter());

            SetEncryptionKey(key);
        }

        /// <summary>
        /// Scopes, verbose output, colors and redaction start off. Directory, file name, pointer
        /// name and key start null, so the file sink uses its fallbacks and writes plain text.
        /// </summary>
        public LoggerOptions()
        {
            logDirectory = StringResources.DefaultLogDirectory();
            defaultCategory = StringResources.DefaultCategory();
            minimumLevel = LogLevel.Information;
            includeTimestamp = true;
            includeCategory = true;
            includeLevel = true;
            sensitiveKeys = new List<string>
            {
                StringResources.SensitiveKeyPassword(),
                StringResources.SensitiveKeySecret(),
                StringResources.SensitiveKeyToken(),
                StringResources.SensitiveKeyApiKey(),
                StringResources.SensitiveKeyAuthorization(),
                StringResources.SensitiveKeyConnectionString()
            };
        }
    }
}
