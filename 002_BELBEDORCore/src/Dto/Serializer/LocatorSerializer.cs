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
            var count = ReadArrayHeader(stream);
            var result = new Dictionary<string, string>();
            for (long i = 0; i < count; i++)
            {
                var key = Unpacking.UnpackString(stream);
                result[key] = Unpacking.UnpackString(stream);
            }

            return result;
        }

        /// <summary>
        /// Reads a MessagePack array header (fixarray, array 16 or array 32) and returns the
        /// element count.
        /// </summary>
        internal static long ReadArrayHeader(Stream stream)
        {
            var header = stream.ReadByte();
            if (header >= 0x90 && header <= 0x9f)
            {
                return header & 0x0f;
            }

            switch (header)
            {
                case 0xdc:
                    return ReadBigEndian(stream, 2);
                case 0xdd:
                    return ReadBigEndian(stream, 4);
                default:
                    throw new InvalidDataException($"Expected a MessagePack array header, found 0x{header:x2}");
            }
        }

        private static long ReadBigEndian(Stream stream, int length)
        {
            long value = 0;
            for (var i = 0; i < length; i++)
            {
                var b = stream.ReadByte();
                if (b < 0)
                {
                    throw new EndOfStreamException();
                }

                value = (value << 8) | (uint)b;
            }

            return value;
        }
    }
}
