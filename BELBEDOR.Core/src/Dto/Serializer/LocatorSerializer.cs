using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MsgPack;
using BELBEDOR.Core.Locator;

namespace BELBEDOR.Core.Dto.Serializer
{
    /// <summary>
    /// Writes a locator into the given packer as an array header with the entry count, then each
    /// key and value, keys in ordinal order. Equal entries give equal bytes whatever order the
    /// dictionary holds them in, so the bytes serve as hash input and index keys.
    /// </summary>
    public class LocatorSerializer
    {
        private readonly Packer _packer;

        public LocatorSerializer(Packer packer)
        {
            _packer = Preconditions.CheckNotNull(packer, "Argument can't be null");
        }

        /// <summary>
        /// Writes the full dictionary, metadata keys included.
        /// </summary>
        public void Serialize(Locator.Locator locator)
        {
            Serialize(locator.Dictionary);
        }

        public void Serialize(IDictionary<string, string> locator)
        {
            _packer.PackArrayHeader(locator.Count);
            foreach (var key in locator.Keys.OrderBy(k => k, StringComparer.Ordinal))
            {
                _packer.PackString(key);
                _packer.PackString(locator[key]);
            }
        }

        /// <summary>
        /// Reads back what Serialize wrote as an item locator.
        /// </summary>
        public static ItemLocator DeserializeItemLocator(byte[] bytes)
        {
            using (var stream = new MemoryStream(bytes))
            {
                return ItemLocator.Builder(Deserialize(stream)).Build();
            }
        }

        internal static IDictionary<string, string> Deserialize(Stream stream)
        {
            var count = Unpacking.UnpackArrayLength(stream);
            var result = new Dictionary<string, string>();
            for (long i = 0; i < count; i++)
            {
                var key = Unpacking.UnpackString(stream);
                result[key] = Unpacking.UnpackString(stream);
            }

            return result;
        }
    }
}
