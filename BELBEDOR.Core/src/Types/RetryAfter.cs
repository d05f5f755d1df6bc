using System.Globalization;

namespace BELBEDOR.Core.Types
{
    /// <summary>
    /// The retry-after hint: NONE when the hint is absent or empty, NEVER when the server allows no
    /// retry, UNSURE when it gives no usable delay, otherwise a delay in milliseconds. The three
    /// named values are shared instances and are compared by reference.
    /// </summary>
    public sealed class RetryAfter
    {
        public static readonly RetryAfter NONE = new RetryAfter(0);
        public static readonly RetryAfter NEVER = new RetryAfter(-1);
        public static readonly RetryAfter UNSURE = new RetryAfter(0);

        private readonly long _value;

        private RetryAfter(long value)
        {
            _value = value;
        }

        /// <summary>
        /// The delay in milliseconds.
        /// </summary>
        public long GetValue()
        {
            return _value;
        }

        /// <summary>
        /// "" gives NONE, "never" gives NEVER (any letter case), a whole number of milliseconds
        /// gives that delay, anything else gives UNSURE.
        /// </summary>
        internal static RetryAfter Parse(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return NONE;
            }

            if ("never".Equals(value.Trim(), System.StringComparison.OrdinalIgnoreCase))
            {
                return NEVER;
            }

            long millis;
            if (long.TryParse(value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out millis) && millis >= 0)
            {
                return new RetryAfter(millis);
            }

            return UNSURE;
        }

        public override string ToString()
        {
            if (ReferenceEquals(this, NONE)) return "none";
            if (ReferenceEquals(this, NEVER)) return "never";
            if (ReferenceEquals(this, UNSURE)) return "unsure";
            return _value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
