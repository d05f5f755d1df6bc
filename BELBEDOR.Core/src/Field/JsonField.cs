/*
 * Serializes values to and from JSON text with Newtonsoft.Json, and tags each field with a type
 * name that defaults to the lower-cased CLR type name. JsonField handles single values and
 * JsonListField handles whole lists. AsListField links the two by building a list field whose type
 * name is the item type name with an "s" added.
 */
namespace BELBEDOR.Core.Field
{
    using System.Collections.Generic;
    using Dto;
    using Newtonsoft.Json;

    public class JsonField<T> : Field<T>
    {
        private readonly string _type;

        protected override ValueFormat Format => ValueFormat.Json;

        public override string Type => _type;

        /// <summary>
        /// For example, a JsonField&lt;Point2D&gt; built this way gets the type name "point2d".
        /// </summary>
        public JsonField()
            : this(typeof(T).Name.ToLower())
        {
        }

        public JsonField(string type)
        {
            _type = Preconditions.CheckNotNull(type, "Argument can't be null");
        }

        internal override T FromString(string value)
        {
            return JsonConvert.DeserializeObject<T>(value);
        }

        internal override string AsString(T value)
        {
            return JsonConvert.SerializeObject(value);
        }

        public Field<IList<T>> AsListField()
        {
            // A field typed "color" gives a list field typed "colors", which parses the whole JSON
            // array in one call.
            return new JsonListField<T>(_type + "s");
        }
    }

    public class JsonListField<T> : Field<IList<T>>
    {
        private readonly string _type;

        protected override ValueFormat Format => ValueFormat.Json;

        public override string Type => _type;

        public JsonListField()
            : this(typeof(T).Name.ToLower())
        {
        }

        public JsonListField(string type)
        {
            _type = Preconditions.CheckNotNull(type, "Argument can't be null");
        }

        internal override IList<T> FromString(string value)
        {
            return JsonConvert.DeserializeObject<IList<T>>(value);
        }

        internal override string AsString(IList<T> value)
        {
            return JsonConvert.SerializeObject(value);
        }
    }
}
