/*
 * Writes a property map as an array header holding the entry count, followed by each entry in key
 * order.
 */
using System.Collections.Generic;
using System.Linq;
using MsgPack;

namespace BELBEDOR.Core.Dto.Hashing
{
    public class PropertyHasher
    {
        private readonly Packer _packer;

        public PropertyHasher(Packer packer)
        {
            _packer = Preconditions.CheckNotNull(packer, "Argument can't be null");
        }

        public void Pack(IDictionary<string, Value> properties)
        {
            _packer.PackArrayHeader(properties.Count);
            var keys = new List<string>(properties.Keys);
            // Sorting makes the bytes independent of dictionary enumeration order: keys "b" and
            // "a" come out as "a" then "b".
            keys.Sort();
            foreach (var key in keys)
            {
                PackProperty(key, properties[key]);
            }
        }

        private void PackProperty(string key, Value value)
        {
            _packer.PackString(key ?? "");
            PackValue(value);
        }

        /// <summary>
        /// Each value adds three strings: its type, its lowercased format name and its plain text.
        /// </summary>
        private void PackValue(Value value)
        {
            _packer.PackString(value.Type);
            _packer.PackString(value.Format.ToString().ToLower());
            _packer.PackString(value.Plain);
        }
    }
}
