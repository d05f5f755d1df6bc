/*
 * A named, multi-valued property serialized to JSON as _name and _value, with value equality and
 * shallow or deep copying.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace BELBEDOR.Core.Rest
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Property
    {
        [JsonProperty("_name")]
        public string Name { get; set; } = "";

        [JsonProperty("_value")]
        public List<string> Value { get; set; } = new List<string>();

        public static Property Create(string name, params string[] values)
        {
            return new Property
            {
                Name = name,
                Value = new List<string>(values)
            };
        }

        protected bool Equals(Property other)
        {
            // Comparison is order-sensitive, so ["a","b"] and ["b","a"] are unequal; the public
            // Equals calls this only with a non-null other of the same type.
            return Name == other.Name && Value.SequenceEqual(other.Value);
        }

        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact runtime type match is required, so a subclass instance never equals a plain
            // Property.
            return obj.GetType() == GetType() && Equals((Property) obj);
        }

        public override int GetHashCode()
        {
            var valueHash = 0;
            foreach (var item in Value)
            {
                // Folds values in order, with null items counting as 0; for ["a","b"] the result
                // is (hash(a)*397)^hash(b), which matches the order-sensitive Equals.
                valueHash = (valueHash * 397) ^ (item?.GetHashCode() ?? 0);
            }

            return (Name.GetHashCode() * 397) ^ valueHash;
        }

        public object Clone()
        {
            // Shallow copy: the clone shares this Value list, so adding to one changes both;
            // DeepClone avoids that.
            return MemberwiseClone();
        }

        public Property DeepClone()
        {
            var clone = (Property) Clone();
            clone.Value = Value == null ? null : new List<string>(Value);
            return clone;
        }
    }
}
