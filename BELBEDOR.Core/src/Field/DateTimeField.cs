namespace BELBEDOR.Core.Field
{
    using System;
    using System.Globalization;
    using Dto;

    /// <summary>
    /// Stores a DateTime as whole milliseconds since 1970-01-01 UTC under the timestamp format; a
    /// local time is converted to UTC, and reading gives a UTC time.
    /// </summary>
    public class DateTimeField : NativeField<DateTime>
    {
        protected override ValueFormat Format => ValueFormat.Timestamp;

        internal override DateTime FromString(string value)
        {
            return EpochConverter.FromEpoch(long.Parse(value, CultureInfo.InvariantCulture));
        }

        internal override string AsString(DateTime value)
        {
            return ((long)EpochConverter.ToEpoch(value)).ToString(CultureInfo.InvariantCulture);
        }
    }
}
