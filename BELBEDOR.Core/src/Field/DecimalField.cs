namespace BELBEDOR.Core.Field
{
    using System;
    using System.Globalization;
    using Dto;
    using Rounding;

    /// <summary>
    /// Stores a decimal as invariant-culture text under the float format, rounded on write to at
    /// most scale fractional digits and at most precision significant digits, e.g. with scale 2
    /// and HALF_EVEN 2.345 is written as "2.34".
    /// </summary>
    public class DecimalField : NativeField<decimal>
    {
        private readonly int _precision;
        private readonly int _scale;
        private readonly RoundingMode _roundingMode;

        protected override ValueFormat Format => ValueFormat.Float;

        public override string Type => "DECIMAL";

        public DecimalField(int precision, int scale, RoundingMode roundingMode)
        {
            Preconditions.CheckArgument(precision > 0, "Precision must be positive");
            Preconditions.CheckArgument(scale >= 0 && scale <= 28, "Scale must be between 0 and 28");
            _precision = precision;
            _scale = scale;
            _roundingMode = roundingMode;
        }

        internal override decimal FromString(string value)
        {
            return decimal.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        internal override string AsString(decimal value)
        {
            return Round(value).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The integer digits count against the precision first, so 12345.678 with precision 6
        /// keeps one fractional digit; an integer part longer than the precision is kept whole.
        /// </summary>
        internal decimal Round(decimal value)
        {
            var integerDigits = IntegerDigits(value);
            var scale = Math.Min(_scale, Math.Max(0, _precision - integerDigits));
            return Round(value, scale, _roundingMode);
        }

        private static int IntegerDigits(decimal value)
        {
            var integer = Math.Abs(decimal.Truncate(value));
            return integer == 0 ? 0 : integer.ToString(CultureInfo.InvariantCulture).Length;
        }

        /// <summary>
        /// Only the fractional part is scaled up, so large values cannot overflow.
        /// </summary>
        private static decimal Round(decimal value, int scale, RoundingMode mode)
        {
            var integer = decimal.Truncate(value);
            var factor = Pow10(scale);
            var scaled = (value - integer) * factor;
            var truncated = decimal.Truncate(scaled);
            var rest = scaled - truncated;
            if (rest == 0)
            {
                return value;
            }

            var sign = value < 0 ? -1 : 1;
            var half = Math.Abs(rest).CompareTo(0.5m);
            bool awayFromZero;
            switch (mode)
            {
                case RoundingMode.UP:
                    awayFromZero = true;
                    break;
                case RoundingMode.DOWN:
                    awayFromZero = false;
                    break;
                case RoundingMode.CEILING:
                    awayFromZero = sign > 0;
                    break;
                case RoundingMode.FLOOR:
                    awayFromZero = sign < 0;
                    break;
                case RoundingMode.HALF_UP:
                    awayFromZero = half >= 0;
                    break;
                case RoundingMode.HALF_DOWN:
                    awayFromZero = half > 0;
                    break;
                default:
                    // HALF_EVEN: an exact half goes to the even neighbour.
                    awayFromZero = half > 0 || (half == 0 && LastDigitIsOdd(integer, truncated, scale));
                    break;
            }

            var rounded = awayFromZero ? truncated + sign : truncated;
            return integer + rounded / factor;
        }

        private static bool LastDigitIsOdd(decimal integer, decimal truncatedFraction, int scale)
        {
            var last = scale == 0 ? integer : truncatedFraction;
            return decimal.Remainder(decimal.Truncate(last), 2) != 0;
        }

        private static decimal Pow10(int scale)
        {
            var result = 1m;
            for (var i = 0; i < scale; i++)
            {
                result *= 10;
            }

            return result;
        }
    }
}
