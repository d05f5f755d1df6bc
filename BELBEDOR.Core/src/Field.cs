using BELBEDOR.Core.Dto;

namespace BELBEDOR.Core
{
    /// <summary>
    /// Describes how a value of type T is written to and read from a Value: the format, the type
    /// tag and the text form. A null value is written as the empty string, and an empty or missing
    /// text reads back as CreateNull.
    /// </summary>
    public abstract class Field<T>
    {
        protected abstract ValueFormat Format { get; }

        /// <summary>
        /// The type tag defaults to the upper-cased format name, e.g. "INTEGER" or "BOOLEAN".
        /// </summary>
        public virtual string Type => Format.ToString().ToUpperInvariant();

        internal abstract T FromString(string value);

        internal abstract string AsString(T value);

        /// <summary>
        /// A value of another format gives CreateNull; the type tag is not compared here.
        /// </summary>
        public virtual T FromValue(Value value)
        {
            if (!value.Format.Equals(Format))
            {
                return CreateNull();
            }

            return FromNullableString(value.Plain);
        }

        public Value CreateValue(T value)
        {
            return new Value
            {
                Format = Format,
                Type = Type,
                Plain = NullSafeAsString(value)
            };
        }

        protected virtual T CreateNull()
        {
            return default(T);
        }

        internal T FromNullableString(string value)
        {
            return string.IsNullOrEmpty(value) ? CreateNull() : FromString(value);
        }

        internal string NullSafeAsString(T value)
        {
            return value == null ? "" : AsString(value);
        }
    }
}
