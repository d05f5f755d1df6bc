/*
 * Stores item protos in a key-value bucket. Each proto is keyed by the hasher's serialization of
 * its locator, or by the UTF-8 bytes of its correlation id when the locator is empty. Reads decode
 * values with the proto mapper's ProtoFromBytes. Writes store ToByteArrayWithMetadata in one bulk
 * operation. FetchAll and Minus are iterator methods, so the cursor is opened and read only as the
 * caller enumerates. Hashers come from a shared provider and are returned in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BELBEDOR.Core.Dto.Hashing;
using BELBEDOR.Core.Enumerator;
using BELBEDOR.Core.Locator;
using BELBEDOR.Core.Transport.Internal.Publish;
using BELBEDOR.Persistence.KV;

namespace BELBEDOR.Core.Transport.Internal.Items {
    public class ItemProtoBucket : ItemBucket<ItemProto> {
        private readonly Bucket _bucket;
        /// <summary>
        /// Internal so that ItemDtoBucket can convert DTOs to protos with the same mapper this
        /// bucket decodes with.
        /// </summary>
        internal readonly DtoToProtoMapper _protoMapper;


        public ItemProtoBucket(Bucket itemsBucket, DtoToProtoMapper dtoToProtoMapper) {
            _bucket = Preconditions.CheckNotNull(itemsBucket, "Argument can't be null");
            _protoMapper = Preconditions.CheckNotNull(dtoToProtoMapper, "Argument can't be null");
        }

        /// <summary>
        /// Always builds the key from the locator. Returns null when the bucket has no value for
        /// that key.
        /// </summary>
        public override ItemProto FindByLocator(ItemLocator locator) {
            var valueBytes = FindByKey(AsKey(locator));
            if (valueBytes != null) {
                return AsProto(valueBytes);
            }

            return null;
        }

        public override bool ContainsKey(byte[] key) {
            return _bucket.Contains(key);
        }

        public override IEnumerable<ItemProto> FetchAll() {
            var enumerator = CursorEnumerator.Enumerate(_bucket.Cursor());
            while (enumerator.MoveNext()) {
                yield return _protoMapper.ProtoFromBytes(enumerator.Current.Value);
            }
        }

        /// <summary>
        /// The cursor is supplied as a factory, so each enumeration can open its own cursor. The
        /// count is read once, when this method is called.
        /// </summary>
        public SizedEnumerable<ItemProto> FetchAllSized() {
            return new SizedEnumerable<ItemProto>(CursorEnumerator.Enumerate(() => _bucket.Cursor(),
                x => _protoMapper.ProtoFromBytes(x.Value)), _bucket.Count());
        }

        public void PutAll(IList<ItemProto> items) {
            // Returns before a hasher is borrowed or a bulk operation is started.
            if (items.Count == 0) {
                return;
            }

            var hasher = HasherProvider.Borrow();
            try {
                // One borrowed hasher serves every key in the batch.
                _bucket.BulkPut(items, (trx, item) => trx.Put(AsKey(item, hasher), item.ToByteArrayWithMetadata()));
            } finally {
                HasherProvider.Return(hasher);
            }
        }

        public void Put(ItemProto item) {
            PutAll(new List<ItemProto> {item});
        }

        public void Remove(ItemLocator locator) {
            _bucket.Delete(AsKey(locator));
        }

        /// <summary>
        /// Compares raw stored keys, so the result is meaningful only when the other bucket keys
        /// items the same way.
        /// </summary>
        public override IEnumerable<ItemProto> Minus(System.Func<byte[], bool> otherContains) {
            var enumerator = CursorEnumerator.Enumerate(_bucket.Cursor());
            while (enumerator.MoveNext()) {
                var current = enumerator.Current;
                if (!otherContains(current.Key)) {
                    yield return _protoMapper.ProtoFromBytes(current.Value);
                }
            }
        }

        private byte[] FindByKey(byte[] key) {
            return _bucket.Get(key);
        }

        private ItemProto AsProto(byte[] value) {
            return _protoMapper.ProtoFromBytes(value);
        }

        /// <summary>
        /// Borrows and returns a hasher on its own through HasherProvider.Execute.
        /// </summary>
        private static byte[] AsKey(ItemLocator locator) {
            return HasherProvider.Execute((s) => AsKey(locator, s));
        }

        /// <summary>
        /// Example: an item with an empty locator and correlation id "c1" is stored under the UTF-8
        /// bytes of "c1".
        /// </summary>
        private static byte[] AsKey(ItemProto item, Hasher serializer) {
            if (!item.Locator.IsEmpty()) {
                return AsKey(item.Locator, serializer);
            }
            return Encoding.UTF8.GetBytes(item.CorrelationId);
        }

        private static byte[] AsKey(ItemLocator locator, Hasher serializer) {
            return serializer.Serialize(locator);
        }

        /// <summary>
        /// Deletes every locator's key in a single bucket operation. An empty list returns early.
        /// </summary>
        public void RemoveAll(List<ItemLocator> locators) {
            if (locators.Count == 0) {
                return;
            }

            var hasher = HasherProvider.Borrow();
            try {
                _bucket.Execute(trx => {
                    foreach (var locator in locators) {
                        trx.Delete(AsKey(locator));
                    }
                });
            } finally {
                HasherProvider.Return(hasher);
            }
        }

        public void Clear() {
            _bucket.Truncate();
        }

        /// <summary>
        /// Clearing before the copy leaves this bucket holding exactly the source's entries.
        /// </summary>
        public void CloneFrom(ItemProtoBucket source) {
            Clear();
            _bucket.CopyFromBucket(source._bucket);
        }
    }
}
