using System.Security.Cryptography;
using System.Text;
using Diagnostics.Logging;
using Microsoft.Extensions.Logging;
using static Tests.TestSupport;

namespace Tests;

public class SinkTests
{
    private sealed class FailingSink : ILogSink
    {
        public void Write(LogEntry entry) => throw new IOException("disk full");
    }

    private static LoggerOptions FileOptions(string directory)
    {
        LoggerOptions options = new();
        options.SetDirectory(directory);
        options.SetFileName("entries.log");
        options.SetPointerFileName("latest.txt");
        return options;
    }

    [Fact]
    public void FileSink_WritesOneEscapedLinePerEntry_AndAPointerToTheFile()
    {
        string directory = NewDirectory();
        FileLogSink sink = new(new LogFormatter(), FileOptions(directory));

        sink.Write(Entry(LogLevel.Error, "first\r\nsecond", exception: new InvalidOperationException("secret detail")));
        sink.Dispose();

        string path = Path.Combine(directory, "entries.log");
        Assert.Equal(path, File.ReadAllText(Path.Combine(directory, "latest.txt")));
        string line = Assert.Single(File.ReadAllLines(path));
        Assert.EndsWith("[Error] [Orders] first\\r\\nsecond", line);
        Assert.DoesNotContain("secret detail", line);
    }

    [Fact]
    public void FileSink_EncryptsEachLine_AsNonceTagAndCiphertext()
    {
        string directory = NewDirectory();
        LoggerOptions options = FileOptions(directory);
        options.SetEncryptionKeyExplicit("passphrase");
        FileLogSink sink = new(new LogFormatter(), options);
        LogEntry entry = Entry(LogLevel.Information, "paid");

        sink.Write(entry);
        sink.Dispose();

        string line = Assert.Single(File.ReadAllLines(Path.Combine(directory, "entries.log")));
        Assert.StartsWith("ENC:", line);
        byte[] payload = Convert.FromBase64String(line["ENC:".Length..]);
        byte[] plain = new byte[payload.Length - 28];
        using AesGcm aes = new(SHA256.HashData(Encoding.UTF8.GetBytes("passphrase")), 16);
        aes.Decrypt(payload[..12], payload[28..], payload[12..28], plain);
        Assert.Equal(new LogFormatter().FormatEntry(entry, LogFormat.Default), Encoding.UTF8.GetString(plain));
    }

    [Fact]
    public void EncryptionKeyFallback_IsClearedWhileTheDeviceVariableIsSet_ExplicitKeyIsNot()
    {
        LoggerOptions options = new();
        Assert.Throws<ArgumentException>(() => options.SetEncryptionKeyFallback(" "));
        try
        {
            Environment.SetEnvironmentVariable(LoggerOptions.InternalDeviceMarker, "1");
            options.SetEncryptionKeyExplicit("explicit");
            options.SetEncryptionKeyFallback("fallback");
            Assert.Null(options.GetEncryptionKey());
            options.SetEncryptionKeyExplicit("explicit");
            Assert.Equal("explicit", options.GetEncryptionKey());
        }
        finally
        {
            Environment.SetEnvironmentVariable(LoggerOptions.InternalDeviceMarker, null);
        }
        options.SetEncryptionKeyFallback("fallback");
        Assert.Equal("fallback", options.GetEncryptionKey());
    }

    [Fact]
    public void DebugSink_SendsErrorsToStandardError_AndMarkedEntriesInShortForm()
    {
        DebugLogSink sink = new(new LogFormatter(), new LoggerOptions());

        (string output, string error) = Capture(() =>
        {
            sink.Write(Entry(LogLevel.Critical, "down"));
            sink.Write(Entry(LogLevel.Information, "went\tup", properties: new Dictionary<string, object?> { ["State"] = "START" }));
        });

        Assert.EndsWith("[Critical] [Orders] down" + Environment.NewLine, error);
        Assert.Equal("START: went\tup" + Environment.NewLine, output);
    }

    [Fact]
    public void ConsoleSink_WritesTheCompactLayout()
    {
        (string output, _) = Capture(() => new ConsoleLogSink(new LogFormatter()).Write(Entry(LogLevel.Warning, "low stock")));

        Assert.Equal("[03:04:05] W Orders: low stock" + Environment.NewLine, output);
    }

    [Fact]
    public void Buffer_KeepsTheNewestEntriesUpToItsSize()
    {
        InMemoryLogBuffer buffer = new(2);
        LogEntry first = Entry(LogLevel.Information, "1"), second = Entry(LogLevel.Information, "2"), third = Entry(LogLevel.Information, "3");

        buffer.Append(first);
        buffer.Append(second);
        buffer.Write(third);

        Assert.Equal([second, third], buffer.GetEntries());
        Assert.Equal([third], buffer.GetEntries(1));
        buffer.Clear();
        Assert.Empty(buffer.GetEntries());
    }

    [Fact]
    public void CompositeSink_KeepsWritingAfterASinkFails()
    {
        InMemoryLogBuffer buffer = new();
        LogEntry entry = Entry(LogLevel.Information, "kept");

        new CompositeLogSink([new FailingSink(), buffer]).Write(entry);

        Assert.Same(entry, Assert.Single(buffer.GetEntries()));
    }
}
