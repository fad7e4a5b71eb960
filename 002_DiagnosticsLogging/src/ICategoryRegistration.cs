/*
 * Pairs a service type with a log category name; category loggers search these pairs to choose
 * their category. It acts as a mutable value object: equality and hashing use the type and the
 * category together, and it can also be copied, deconstructed and turned into text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using App.Strings;

namespace Diagnostics.Logging
{
    public sealed class ICategoryRegistration : IEquatable<ICategoryRegistration>
    {
        private Type type;
        private string category;

        public ICategoryRegistration(Type type, string category)
        {
            this.type = type;
            this.category = category;
        }

        /// <summary>
        /// Fixed to this class and included in equality and the hash, so a comparison matches only
        /// instances of exactly this type.
        /// </summary>
        private Type RuntimeType => typeof(ICategoryRegistration);

        public Type GetServiceType() => type;

        public void SetServiceType(Type value) => type = value;

        public string GetName() => category;

        public void SetName(string value) => category = value;

        /// <summary>
        /// Builds a brace-wrapped text of the type and the category. PrintMembers always returns
        /// true, so a space is always written before the closing brace.
        /// </summary>
        public override string ToString()
        {
            var builder = new StringBuilder();
            builder.Append(StringResources.RegistrationTypeName());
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
            builder.Append(StringResources.TypeLabel());
            builder.Append(GetServiceType());
            builder.Append(StringResources.CategoryLabel());
            builder.Append(GetName());
            return true;
        }

        public static bool operator !=(ICategoryRegistration? left, ICategoryRegistration? right) => !(left == right);

        public static bool operator ==(ICategoryRegistration? left, ICategoryRegistration? right) =>
            ReferenceEquals(left, right) ||
            left is not null && left.Equals(right);

        /// <summary>
        /// Combines the fields with a multiply-and-add in unchecked arithmetic, so overflow wraps
        /// instead of throwing. The setters change fields that are read here, so an instance
        /// changed after it was put in a hash set or used as a dictionary key can no longer be
        /// found there.
        /// </summary>
        public override int GetHashCode()
        {
            return (((EqualityComparer<Type>.Default.GetHashCode(RuntimeType) * -1521134295) +
                    EqualityComparer<Type>.Default.GetHashCode(type)) * -1521134295) +
                   EqualityComparer<string>.Default.GetHashCode(category);
        }

        public override bool Equals(object? obj) => Equals(obj as ICategoryRegistration);

        /// <summary>
        /// Two registrations with the same Type and the same category text are equal even when they
        /// are different instances. The text is compared ordinally and is case-sensitive.
        /// </summary>
        public bool Equals(ICategoryRegistration? other)
        {
            return ReferenceEquals(this, other) ||
                   other is not null &&
                   RuntimeType == other.RuntimeType &&
                   EqualityComparer<Type>.Default.Equals(type, other.type) &&
                   EqualityComparer<string>.Default.Equals(category, other.category);
        }

        /// <summary>
        /// Produces a new instance with the same type and category; later setter calls on either
        /// one do not affect the other.
        /// </summary>
        public ICategoryRegistration Clone() => new ICategoryRegistration(this);

        private ICategoryRegistration(ICategoryRegistration original)
        {
            type = original.type;
            category = original.category;
        }

        public void Deconstruct(out Type type, out string category)
        {
            type = GetServiceType();
            category = GetName();
        }
    }
}
