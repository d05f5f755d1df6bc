/*
 * Gives a DTO view over an ItemProtoBucket. Reads turn stored protos into Items with AsDto, writes
 * turn Items into protos with the proto bucket's own mapper, and membership, removal and cloning
 * are passed straight through. The view holds no state of its own, so several views over one proto
 * bucket see the same data.
 */
using System.Collections.Generic;
using System.Linq;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Locator;

namespace BELBEDOR.Core.Transport.Internal.Items {
    public class ItemDtoBucket : ItemBucket<Item> {
        private readonly ItemProtoBucket _itemProtoBucket;

        public ItemDtoBucket(ItemProtoBucket itemProtoBucket) {
            _itemProtoBucket = Preconditions.CheckNotNull(itemProtoBucket, "Argument can't be null");
        }

        public override Item FindByLocator(ItemLocator locator) {
            // Returns null when no proto is stored under the locator's key.
            return _itemProtoBucket.FindByLocator(locator)?.AsDto();
        }

        public override IEnumerable<Item> FetchAll() {
            return MapToDto(_itemProtoBucket.FetchAll());
        }

        public void PutAll(IList<Item> items) {
            // The whole list is converted before one bulk write. An empty list ends up as a no-op
            // in the proto bucket.
            _itemProtoBucket.PutAll(items.Select(x => _itemProtoBucket._protoMapper.MapDtoToProto(x)).ToList());
        }

        public void Put(Item item) {
            PutAll(new List<Item> {item});
        }

        public override IEnumerable<Item> Minus(System.Func<byte[], bool> otherContains) {
            // Lazy: nothing is read or converted until the result is enumerated.
            return _itemProtoBucket.Minus(otherContains).Select(itemProto => itemProto.AsDto());
        }

        public override bool ContainsKey(byte[] key) {
            return _itemProtoBucket.ContainsKey(key);
        }

        public void Remove(ItemLocator key) {
            _itemProtoBucket.Remove(key);
        }

        private static IEnumerable<Item> MapToDto(IEnumerable<Transport.Internal.Publish.ItemProto> e) {
            return e.Select(itemProto => itemProto.AsDto());
        }

        public void RemoveAll(List<ItemLocator> locators) {
            _itemProtoBucket.RemoveAll(locators);
        }

        /// <summary>
        /// The underlying bucket is cleared first, so keys absent from the source do not survive.
        /// </summary>
        public void CloneFrom(ItemDtoBucket source) {
            _itemProtoBucket.CloneFrom(source._itemProtoBucket);
        }
    }
}
