/*
 * Writes formatted log entries to one text file per sink instance, and encrypts each line when a
 * passphrase is configured. The constructor derives the key, works out the directory and file
 * name, opens the file and may write a pointer file that names it. Write escapes the message,
 * formats the entry and appends one line under a lock shared with Dispose. If opening fails, the
 * writer stays null and every entry is dropped without an error.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using App.Strings;

namespace Diagnostics.Logging
{
    public sealed class FileLogSink : ILogSink, IDisposable
    {
        private readonly ILogFormatter _formatter;
        private readonly StreamWriter? _writer;
        private readonly byte[]? _encryptionKey;
        private readonly object _gate = new();

        public FileLogSink(ILogFormatter formatter, LoggerOptions settings)
        {
            _formatter = formatter;
            // Derived outside the try block, so the key is set up even when opening the file
            // fails.
            _encryptionKey = DeriveEncryptionKey(settings.GetEncryptionKey());

            try
            {
                var directory = settings.GetDirectory();

                if (string.IsNullOrWhiteSpace(directory))
                {
                    // With no explicit directory, a folder under the user's application data is
                    // built from LogDirectory.
                    directory = ResolveDirectory(settings.LogDirectory);
                }

                Directory.CreateDirectory(directory);
                var fileName = settings.GetFileName();

                if (string.IsNullOrWhiteSpace(fileName))
                {
                    // Without a configured name, the file name is the current local time in a
                    // resource format, followed by a resource suffix.
                    fileName = $"{DateTimeOffset.Now.ToString(LogTexts.FileTimestampFormat())}{LogTexts.LogFileExtension()}";
                }

                var path = Path.Combine(directory, fileName);

                // FileMode.Create replaces any existing file of the same name. FileShare.Read lets
                // other processes read the file while it is open, and AutoFlush pushes each line
                // to the stream at once.
                _writer = new StreamWriter(
                    new FileStream(
                        path,
                        FileMode.Create,
                        FileAccess.Write,
                        FileShare.Read))
                {
                    AutoFlush = true
                };

                if (!string.IsNullOrWhiteSpace(settings.GetPointerFileName()))
                {
                    try
                    {
                        // The pointer file holds only the full path of the current log file, which
                        // lets a reader find the latest file.
                        var publishedPath = Path.Combine(
                            directory,
                            settings.GetPointerFileName());

                        File.WriteAllText(publishedPath, path);
                    }
                    catch
                    {
                        // The detailed log file remains authoritative.
                    }
                }
            }
            catch
            {
                // Any failure while working out the path, creating the folder or opening the file
                // leaves the sink inert instead of failing construction.
                _writer = null;
            }
        }

        public void Write(LogEntry entry)
        {
            lock (_gate)
            {
                // A copy with an escaped message and no exception is what gets formatted, so
                // exception details never reach the file through this sink.
                var sanitized = new LogEntry(
                    entry.GetTimestamp(),
                    entry.GetLevel(),
                    entry.GetCategory(),
                    entry.GetEventId(),
                    LogFormatter.EscapeSpecialCharacters(entry.GetMessage()),
                    Exception: null,
                    Scopes: entry.Scopes,
                    Properties: entry.Properties);

                var formatted = _formatter.FormatEntry(sanitized, LogFormat.Default);

                var textWriter = _writer;
                if (textWriter is null)
                {
                    return;
                }

                // Each entry becomes exactly one line; when encryption is on, that line is the
                // prefixed Base64 payload.
                textWriter.WriteLine(
                    _encryptionKey is null
                        ? formatted
                        : Encrypt(
                            formatted,
                            _encryptionKey));
            }
        }

        public void Dispose()
        {
            lock (_gate)
            {
                var textWriter = _writer;
                if (textWriter is null)
                {
                    return;
                }

                textWriter.Dispose();
            }
        }

        private static byte[]? DeriveEncryptionKey(string? passphrase)
        {
            if (string.IsNullOrEmpty(passphrase))
            {
                return null;
            }

            // SHA-256 turns a passphrase of any length into a 32-byte key, which makes AES-GCM run
            // as AES-256.
            return SHA256.HashData(
                Encoding.UTF8.GetBytes(passphrase));
        }

        /// <summary>
        /// Uses AES-GCM with a fresh random 12-byte nonce for each line and a 16-byte tag, and lays
        /// out the payload as nonce, then tag, then ciphertext. A 10-byte UTF-8 line gives 12 + 16
        /// + 10 = 38 bytes, which is 52 Base64 characters after the prefix. To decrypt, a reader
        /// must split the payload at offsets 12 and 28.
        /// </summary>
        private static string Encrypt(string value, byte[] key)
        {
            var nonce = RandomNumberGenerator.GetBytes(12);
            var tag = new byte[16];
            var plainBytes = Encoding.UTF8.GetBytes(value);
            var cipherBytes = new byte[plainBytes.Length];

            using var aes = new AesGcm(key, tag.Length);

            aes.Encrypt(
                nonce,
                plainBytes,
                cipherBytes,
                tag);

            var payload = new byte[
                nonce.Length +
                tag.Length +
                cipherBytes.Length];

            Buffer.BlockCopy(
                nonce,
                0,
                payload,
                0,
                nonce.Length);

            Buffer.BlockCopy(
                tag,
                0,
                payload,
                nonce.Length,
                tag.Length);

            Buffer.BlockCopy(
                cipherBytes,
                0,
                payload,
                nonce.Length + tag.Length,
                cipherBytes.Length);

            return FormattableString.Invariant(
                $"{StringResources.EncryptedLinePrefix()}{Convert.ToBase64String(payload)}");
        }

        private static string ResolveDirectory(
            string? applicationCode    )
        {
            return Path.Combine(
                Environment.GetFolderPath(
                    Environment.SpecialFolder.ApplicationData),
                StringResources.ApplicationDataFolder(),
                SafeFileSegment(applicationCode),
                StringResources.LogsFolder());
        }

        /// <summary>
        /// Trims the text, replaces invalid file-name characters, spaces, dots and underscores with
        /// '-', and lowercases the rest: " My App_1.0 " becomes "my-app-1-0".
        /// </summary>
        private static string SafeFileSegment(string value)
        {
            var invalid = Path.GetInvalidFileNameChars();

            var chars = value
                .Trim()
                .Select(c => invalid.Contains(c) ||
                             c is ' ' or '.' or '_'
                    ? '-'
                    : char.ToLowerInvariant(c))
                .ToArray();

            return new string(chars);
        }
    }
}
