/*
 * Stores TimeSpan values as JSON objects that hold hour, minute, second and millisecond parts.
 * TimeField reads either that form or, for the type "time", a plain number of milliseconds.
 * TimesField handles lists and reuses the same static conversion helpers. Values in any format
 * other than Json read as the field's null value.
 */
namespace BELBEDOR.Core.Field
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Dto;
    using Newtonsoft.Json;

    public class TimeField : ListableField<TimeSpan>
    {
        internal static readonly JsonField<EncodedTime> _backingField = new JsonField<EncodedTime>();

        protected override ValueFormat Format => ValueFormat.Json;

        public override string Type => "Time";

        public override TimeSpan FromValue(Value value)
        {
            if (!value.Format.Equals(Format))
            {
                return CreateNull();
            }

            // The check is case-sensitive: "time" takes the numeric path, while "Time", this
            // field's own type, falls through to the base reader. For example, a Plain of 90000
            // becomes 1 minute 30 seconds.
            if (value.Type.Equals("time"))
            {
                return TimeSpan.FromMilliseconds(new DoubleField().FromNullableString(value.Plain));
            }

            return base.FromValue(value);
        }

        internal override TimeSpan FromString(string value)
        {
            return FromEncoded(_backingField.FromString(value));
        }

        internal override string AsString(TimeSpan value)
        {
            return _backingField.AsString(AsEncoded(value));
        }

        /// <summary>
        /// Only the hour through millisecond components are kept, so whole days are dropped: 1 day
        /// 2 hours encodes as HH 2.
        /// </summary>
        internal static EncodedTime AsEncoded(TimeSpan value)
        {
            return new EncodedTime
            {
                HH = value.Hours,
                MM = value.Minutes,
                SS = value.Seconds,
                SSS = value.Milliseconds,
            };
        }

        internal static TimeSpan FromEncoded(EncodedTime encoded)
        {
            // A JSON null object reads as a zero-length span.
            if (encoded == null)
            {
                return default(TimeSpan);
            }

            // The parts are summed without any range check, so HH 25 gives a span longer than one
            // day.
            return TimeSpan.FromHours(encoded.HH) + TimeSpan.FromMinutes(encoded.MM) + TimeSpan.FromSeconds(encoded.SS)
                + TimeSpan.FromMilliseconds(encoded.SSS);
        }

        public override Field<IList<TimeSpan>> AsListField()
        {
            return new TimesField();
        }
    }

    internal class TimesField : Field<IList<TimeSpan>>
    {
        protected override ValueFormat Format => ValueFormat.Json;

        public override string Type => "Times";

        internal override IList<TimeSpan> FromString(string value)
        {
            var result = JsonConvert.DeserializeObject<IList<EncodedTime>>(value);
            // A JSON null array reads as null, and null items inside the array become zero spans.
            return result?.Select(TimeField.FromEncoded).ToList();
        }

        internal override string AsString(IList<TimeSpan> value)
        {
            return JsonConvert.SerializeObject(value.Select(TimeField.AsEncoded).ToList());
        }
    }
}
