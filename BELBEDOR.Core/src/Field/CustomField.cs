namespace BELBEDOR.Core.Field
{
    using Dto;
    using Newtonsoft.Json;

    /// <summary>
    /// Stores a T as the JSON of another type R; subclasses map between the two and name the type
    /// tag.
    /// </summary>
    /// <typeparam name="T">Type to read as.</typeparam>
    /// <typeparam name="R">Type to read from.</typeparam>
    public abstract class CustomField<T, R> : Field<T>
    {
        protected override ValueFormat Format => ValueFormat.Json;

        protected abstract string type { get; }

        public override string Type => type;

        public abstract T Deserialize(R value);

        public abstract R Serialize(T value);

        internal override T FromString(string value)
        {
            var raw = JsonConvert.DeserializeObject<R>(value);
            // A JSON null reads as the null value.
            return raw == null ? CreateNull() : Deserialize(raw);
        }

        internal override string AsString(T value)
        {
            return JsonConvert.SerializeObject(Serialize(value));
        }
    }
}
