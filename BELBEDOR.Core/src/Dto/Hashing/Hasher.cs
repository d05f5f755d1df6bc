/*
 * Turns items and locators into byte arrays for hashing. One MsgPacker owns the Packer that the
 * locator serializer and the item hasher both write into. Each Serialize overload therefore runs
 * its packing inside WithPacker and returns the bytes that call produced.
 */
using System;
using System.Collections.Generic;
using BELBEDOR.Core.Dto.Serializer;
using BELBEDOR.Core.Internal;

namespace BELBEDOR.Core.Dto.Hashing
{
    using Action = System.Action;
    public class Hasher
    {
        private readonly MsgPacker _packer;
        private readonly LocatorSerializer _locatorSerializer;
        private readonly ItemHasher _itemHasher;

        /// <summary>
        /// The item hasher gets the same packer and locator serializer as the rest, so a nested
        /// locator lands in one stream with the item's fields.
        /// </summary>
        public Hasher()
        {
            _packer = new MsgPacker();
            _locatorSerializer = new LocatorSerializer(_packer.Packer);
            _itemHasher = new ItemHasher(_packer.Packer, _locatorSerializer);
        }

        public byte[] Serialize(Item item)
        {
            return WithPacker(() => _itemHasher.Pack(item));
        }

        public byte[] SerializeClean(Item item)
        {
            return WithPacker(() => _itemHasher.PackClean(item));
        }

        public byte[] Serialize(Locator.Locator locator)
        {
            return WithPacker(() => _locatorSerializer.Serialize(locator));
        }

        public byte[] Serialize(IDictionary<string, string> locator)
        {
            return WithPacker(() => _locatorSerializer.Serialize(locator));
        }

        private byte[] WithPacker(Action action)
        {
            return _packer.WithPacker(_ => action());
        }
    }
}
