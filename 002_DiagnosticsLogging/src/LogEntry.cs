/*
 * Represents one log entry as it is passed to sinks: time, level, category, event id, message, and
 * an optional exception, scope list and property map. It acts as a value object. The first five
 * values can be changed through setter methods, while the last three are set only when the entry
 * is built. Equality, hashing, copying, deconstruction and the text form all use all eight values.
 * Sinks read the values through the getters, and the file sink builds a new entry instead of
 * changing the one it receives.
 */
using System;
using System.Collections.Generic;
using System.Text;
using App.Strings;
using Microsoft.Extensions.Logging;

namespace Diagnostics.Logging
{
    public sealed class LogEntry : IEquatable<LogEntry>
    {
        private DateTimeOffset timestamp;
        private Microsoft.Extensions.Logging.LogLevel level;
        private string category;
        private Microsoft.Extensions.Logging.EventId eventId;
        private string message;
        private readonly Exception? exception;
        private readonly IReadOnlyList<string>? scopes;
        private readonly IReadOnlyDictionary<string, object?>? properties;

        /// <summary>
        /// Only Timestamp through Message are required; the exception, scopes and properties
        /// default to null.
        /// </summary>
        public LogEntry(
            DateTimeOffset Timestamp,
            Microsoft.Extensions.Logging.LogLevel Level,
            string Category,
            Microsoft.Extensions.Logging.EventId EventId,
            string Message,
            Exception? Exception = null,
            IReadOnlyList<string>? Scopes = null,
            IReadOnlyDictionary<string, object?>? Properties = null)
        {
            timestamp = Timestamp;
            level = Level;
            category = Category;
            eventId = EventId;
            message = Message;
            exception = Exception;
            scopes = Scopes;
            properties = Properties;
        }

        /// <summary>
        /// Fixed to this class and compared in Equals, so only instances of exactly this type can
        /// be equal.
        /// </summary>
        private Type RuntimeType => typeof(LogEntry);

        public DateTimeOffset GetTimestamp() => timestamp;

        public void SetTimestamp(DateTimeOffset value) => timestamp = value;

        public Microsoft.Extensions.Logging.LogLevel GetLevel() => level;

        public void SetLevel(Microsoft.Extensions.Logging.LogLevel value) => level = value;

        public string GetCategory() => category;

        public void SetCategory(string value) => category = value;

        public Microsoft.Extensions.Logging.EventId GetEventId() => eventId;

        public void SetEventId(Microsoft.Extensions.Logging.EventId value) => eventId = value;

        public string GetMessage() => message;

        public void SetMessage(string value) => message = value;

        /// <summary>
        /// Init-only: set in the constructor or an object initializer, with no setter method like
        /// the first five values have.
        /// </summary>
        public Exception? Exception
        {
            get => exception;
            init => exception = value;
        }

        public IReadOnlyList<string>? Scopes
        {
            get => scopes;
            init => scopes = value;
        }

        public IReadOnlyDictionary<string, object?>? Properties
        {
            get => properties;
            init => properties = value;
        }

        /// <summary>
        /// Writes the type name and each value inside braces. A null exception, scope list or
        /// property map appends nothing after its label, and PrintMembers always returns true, so a
        /// space always comes before the closing brace.
        /// </summary>
        public override string ToString()
        {
            var builder = new StringBuilder();
            builder.Append(StringResources.EntryTypeName());
            builder.Append(StringResources.OpeningBrace());
            if (PrintMembers(builder))
            {
                builder.Append(' ');
            }

            builder.Append('}');
            return builder.ToString();
        }

        private bool PrintMembers(StringBuilder builder)
        {
            builder.Append(StringResources.TimestampLabel());
            builder.Append(GetTimestamp().ToString());
            builder.Append(StringResources.LevelLabel());
            builder.Append(GetLevel().ToString());
            builder.Append(StringResources.CategoryLabel());
            builder.Append(GetCategory());
            builder.Append(StringResources.EventIdLabel());
            builder.Append(GetEventId().ToString());
            builder.Append(StringResources.MessageLabel());
            builder.Append(GetMessage());
            builder.Append(StringResources.ExceptionLabel());
            builder.Append(Exception);
            builder.Append(StringResources.ScopesLabel());
            builder.Append(Scopes);
            builder.Append(StringResources.PropertiesLabel());
            builder.Append(Properties);
            return true;
        }

        public static bool operator !=(LogEntry? left, LogEntry? right) => !(left == right);

        public static bool operator ==(LogEntry? left, LogEntry? right) =>
            ReferenceEquals(left, right) ||
            left is not null && left.Equals(right);

        /// <summary>
        /// Mixes all eight values and the runtime type with the same multiply-and-add as the
        /// category registration. The result changes whenever a setter is called, so an entry used
        /// as a hash key must not be changed afterwards.
        /// </summary>
        public override int GetHashCode()
        {
            return (((((((EqualityComparer<Type>.Default.GetHashCode(RuntimeType) * -1521134295 +
                          EqualityComparer<DateTimeOffset>.Default.GetHashCode(timestamp)) * -1521134295 +
                         EqualityComparer<Microsoft.Extensions.Logging.LogLevel>.Default.GetHashCode(level)) * -1521134295 +
                        EqualityComparer<string>.Default.GetHashCode(category)) * -1521134295 +
                       EqualityComparer<Microsoft.Extensions.Logging.EventId>.Default.GetHashCode(eventId)) * -1521134295 +
                      EqualityComparer<string>.Default.GetHashCode(message)) * -1521134295 +
                     EqualityComparer<Exception?>.Default.GetHashCode(exception)) * -1521134295 +
                    EqualityComparer<IReadOnlyList<string>?>.Default.GetHashCode(scopes)) * -1521134295 +
                   EqualityComparer<IReadOnlyDictionary<string, object?>?>.Default.GetHashCode(properties);
        }

        public override bool Equals(object? obj) => Equals(obj as LogEntry);

        /// <summary>
        /// Strings are compared ordinally. The exception, scopes and properties are compared with
        /// their own Equals, which for exceptions and the standard List and Dictionary is reference
        /// identity, so two entries built with equal but separate property maps are not equal.
        /// </summary>
        public bool Equals(LogEntry? other)
        {
            return ReferenceEquals(this, other) ||
                   other is not null &&
                   RuntimeType == other.RuntimeType &&
                   EqualityComparer<DateTimeOffset>.Default.Equals(timestamp, other.timestamp) &&
                   EqualityComparer<Microsoft.Extensions.Logging.LogLevel>.Default.Equals(level, other.level) &&
                   EqualityComparer<string>.Default.Equals(category, other.category) &&
                   EqualityComparer<Microsoft.Extensions.Logging.EventId>.Default.Equals(eventId, other.eventId) &&
                   EqualityComparer<string>.Default.Equals(message, other.message) &&
                   EqualityComparer<Exception?>.Default.Equals(exception, other.exception) &&
                   EqualityComparer<IReadOnlyList<string>?>.Default.Equals(scopes, other.scopes) &&
                   EqualityComparer<IReadOnlyDictionary<string, object?>?>.Default.Equals(properties, other.properties);
        }

        /// <summary>
        /// Copies the field values only: the clone shares the same exception, scope list and
        /// property map instances as the original.
        /// </summary>
        public LogEntry Clone() => new LogEntry(this);

        private LogEntry(LogEntry original)
        {
            timestamp = original.timestamp;
            level = original.level;
            category = original.category;
            eventId = original.eventId;
            message = original.message;
            exception = original.exception;
            scopes = original.scopes;
            properties = original.properties;
        }

        /// <summary>
        /// Allows positional deconstruction into all eight values, in constructor order.
        /// </summary>
        public void Deconstruct(
            out DateTimeOffset Timestamp,
            out Microsoft.Extensions.Logging.LogLevel Level,
            out string Category,
            out Microsoft.Extensions.Logging.EventId EventId,
            out string Message,
            out Exception? Exception,
            out IReadOnlyList<string>? Scopes,
            out IReadOnlyDictionary<string, object?>? Properties)
        {
            Timestamp = GetTimestamp();
            Level = GetLevel();
            Category = GetCategory();
            EventId = GetEventId();
            Message = GetMessage();
            Exception = exception;
            Scopes = scopes;
            Properties = properties;
        }
    }
}
