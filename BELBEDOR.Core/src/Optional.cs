using System;

namespace BELBEDOR.Core
{
    /// <summary>
    /// The same as Java8's Optional
    /// </summary>
    public readonly struct Optional<T>
    {
        /// <summary>
        /// Holds default(T) when empty, so it is read only through the checks below.
        /// </summary>
        private readonly T _value;

        public bool IsPresent { get; }

        public bool IsEmpty => !IsPresent;

        /// <summary>
        /// Private so instances come only from Empty, Of or OfNullable, keeping IsPresent
        /// consistent with the value.
        /// </summary>
        private Optional(T value, bool isPresent)
        {
            _value = value;
            IsPresent = isPresent;
        }

        /// <summary>
        /// Returns an empty instance. No value is present for this Optional.
        /// </summary>
        /// <returns>Optional</returns>
        public static Optional<T> Empty()
        {
            return new Optional<T>(default(T), false);
        }

        /// <summary>
        /// Returns an Optional with the specified present non-null value.
        /// </summary>
        /// <returns>Optional</returns>
        public static Optional<T> Of(T value)
        {
            // A null value throws ArgumentNullException rather than producing a present Optional
            // with null inside.
            return new Optional<T>(Preconditions.CheckNotNull(value), true);
        }

        /// <summary>
        /// Returns an Optional with the specified value, or an empty Optional if the value is null.
        /// </summary>
        /// <returns>Optional</returns>
        public static Optional<T> OfNullable(T value)
        {
            // For a non-nullable value type the comparison with null is always false, so this
            // always goes to Of.
            return value == null ? Empty() : Of(value);
        }

        /// <summary>
        /// If a value is present, returns the value, otherwise throws ArgumentNullException
        /// </summary>
        public T Get()
        {
            // Checks IsPresent, so an empty Optional of a value type throws rather than returning
            // default(T), such as 0.
            if (IsEmpty)
            {
                throw new ArgumentNullException(nameof(_value));
            }

            return _value;
        }

        public T OrElseThrow(Exception exception)
        {
            if (IsEmpty)
            {
                // The caller builds the exception up front, even on paths where the value is
                // present.
                throw exception;
            }

            return _value;
        }

        public T OrElse(T other)
        {
            if (IsPresent)
            {
                return _value;
            }

            return other;
        }
    }
}
