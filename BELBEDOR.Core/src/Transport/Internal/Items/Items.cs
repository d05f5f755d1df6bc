/*
 * Holds a channel's items in an ItemProtoBucket that is filled once, on first demand, from a
 * lazily supplied enumerator of all protos. GetAllItems and AsDtoBucket trigger that fill.
 * FindByLocator, AddAll and FetchFromCache work only on what the bucket already holds. Native
 * items given to AddAll are mapped to protos by the supplied function and written in batches.
 */
using System;
using System.Collections.Generic;
using BELBEDOR.Core.Enumerator;
using BELBEDOR.Core.Locator;
using BELBEDOR.Core.Transport.Internal.Publish;
using BELBEDOR.Persistence;

namespace BELBEDOR.Core.Transport.Internal.Items {
    public class Items {
        private readonly Func<IEnumerator<object>, IEnumerator<ItemProto>> _mapNativeItems;
        private readonly ItemProtoBucket _itemProtoBucket;
        private readonly Lazy<bool> _fetchIfNeeded;

        public Items(ItemProtoBucket itemProtoBucket, Lazy<IEnumerator<ItemProto>> allItemProtos, Func<IEnumerator<object>, IEnumerator<ItemProto>> mapNativeItems) {
            // Only null-checked here and never stored in a field; the lazy fill below captures it.
            Preconditions.CheckNotNull(allItemProtos, "Argument can't be null");
            _itemProtoBucket = Preconditions.CheckNotNull(itemProtoBucket, "Argument can't be null");
            _mapNativeItems = Preconditions.CheckNotNull(mapNativeItems, "Argument can't be null");

            // Lazy<bool> makes the fill run at most once. With the default mode, an exception
            // thrown by the fill is cached and rethrown on later reads.
            _fetchIfNeeded = new Lazy<bool>(() => {
                StoreToBucket(allItemProtos.Value);
                return true;
            });
        }

        public ItemProto FindByLocator(ItemLocator locator) {
            return _itemProtoBucket.FindByLocator(locator);
        }

        public Items AddAll(IEnumerator<object> items) {
            StoreToBucket(_mapNativeItems(items));
            return this;
        }

        public SizedEnumerable<ItemProto> GetAllItems() {
            FetchIfNeeded();
            return FetchFromCache();
        }

        public ItemDtoBucket AsDtoBucket() {
            FetchIfNeeded();
            return new ItemDtoBucket(_itemProtoBucket);
        }

        public SizedEnumerable<ItemProto> FetchFromCache() {
            return _itemProtoBucket.FetchAllSized();
        }

        private void FetchIfNeeded() {
            // Reading Value is what forces the one-time fill.
            var unused = _fetchIfNeeded.Value;
        }

        private void StoreToBucket(IEnumerator<ItemProto> items) {
            // BatchInserter feeds the enumerator to PutAll in chunks rather than as one list.
            new BatchInserter<ItemProto>(_itemProtoBucket.PutAll).InsertAll(items);
        }
    }
}
