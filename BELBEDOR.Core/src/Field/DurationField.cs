namespace BELBEDOR.Core.Field
{
    using System;
    using System.Xml;
    using Dto;

    /// <summary>
    /// Stores a TimeSpan as ISO 8601 duration text, e.g. 1 hour 30 minutes becomes "PT1H30M".
    /// </summary>
    public class DurationField : NativeField<TimeSpan>
    {
        protected override ValueFormat Format => ValueFormat.String;

        public override string Type => "DURATION";

        internal override TimeSpan FromString(string value)
        {
            return XmlConvert.ToTimeSpan(value);
        }

        internal override string AsString(TimeSpan value)
        {
            return XmlConvert.ToString(value);
        }
    }
}
