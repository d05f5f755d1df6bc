/*
 * Reads one committed set of items. A metadata bucket holds the format version and checkpoint
 * under fixed keys, and an items bucket is exposed for raw keys and cursors. Item lookups go
 * through ItemProtoBucket. WriteOnlyItemStore.Commit writes the metadata keys declared here.
 */
using System;
using System.Collections.Generic;
using BELBEDOR.Core.Locator;
using BELBEDOR.Core.Transport.Internal.Publish;
using BELBEDOR.Persistence.KV;
using CursorEnumerator = BELBEDOR.Persistence.KV.CursorEnumerator;

namespace BELBEDOR.Core.Transport.Internal.Items.Store.Item
{
    public class ReadOnlyItemStore
    {
        protected internal const string VERSION = "version";
        protected internal const string CHECKPOINT = "checkpoint";
        private readonly Bucket _itemsBucket;
        private readonly Bucket _metadataBucket;

        public ReadOnlyItemStore(Bucket metadataBucket, Bucket itemsBucket, ItemProtoBucket itemProtoBucket)
        {
            _metadataBucket = metadataBucket;
            _itemsBucket = itemsBucket;
            ItemProtoBucket = itemProtoBucket;
        }

        public ItemProtoBucket ItemProtoBucket { get; }

        /// <summary>
        /// Walks the whole items bucket with a cursor and collects every key.
        /// </summary>
        public ISet<byte[]> FetchAllKeys()
        {
            var itemEnumerator = CursorEnumerator.Enumerate(_itemsBucket.Cursor());
            ISet<byte[]> storeKeys = new HashSet<byte[]>();
            while (itemEnumerator.MoveNext())
            {
                storeKeys.Add(itemEnumerator.Current.Key);
            }

            return storeKeys;
        }

        public ICursor Cursor()
        {
            return _itemsBucket.Cursor();
        }

        /// <summary>
        /// Returns -1 when no version has been stored.
        /// </summary>
        public int GetVersion()
        {
            var bytes = _metadataBucket.Get(VERSION);
            return bytes == null ? -1 : BytesConverter.BytesToInt(bytes);
        }

        /// <summary>
        /// Returns null when no checkpoint has been stored; otherwise returns the time decoded from
        /// the stored bytes.
        /// </summary>
        public DateTime? GetCheckpoint()
        {
            var bytes = _metadataBucket.Get(CHECKPOINT);
            return bytes == null ? (DateTime?) null : BytesConverter.BytesToDateTime(bytes);
        }

        public IEnumerable<ItemProto> FetchAll()
        {
            return ItemProtoBucket.FetchAll();
        }

        public ItemProto FindByLocator(ItemLocator locator)
        {
            return ItemProtoBucket.FindByLocator(locator);
        }
    }
}
