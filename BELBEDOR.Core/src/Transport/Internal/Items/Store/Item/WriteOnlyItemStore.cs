/*
 * Stages items for one channel and publishes them under a commit id. Saved items are buffered by a
 * BatchInserter and written in batches into the channel's drafts bucket. Commit flushes the
 * buffer, replaces the commit's items bucket with the drafts, records version and checkpoint in
 * that commit's metadata bucket, and then empties the channel's items cache. Rollback discards the
 * drafts, and CopyFrom seeds them from an earlier commit.
 */
using System;
using BELBEDOR.Core.Transport.Internal.Publish;
using BELBEDOR.Persistence;
using BELBEDOR.Persistence.KV;
using Bucket = BELBEDOR.Persistence.KV.Bucket;

namespace BELBEDOR.Core.Transport.Internal.Items.Store.Item
{
    public class WriteOnlyItemStoreFactory
    {
        private readonly BELBEDOR.Persistence.KV.Store _store;
        private readonly DtoToProtoMapper _protoMapper;
        private readonly Core.Services.CacheStore _cache;

        internal WriteOnlyItemStoreFactory(BELBEDOR.Persistence.KV.Store store, DtoToProtoMapper protoMapper, Core.Services.CacheStore cache)
        {
            _store = Preconditions.CheckNotNull(store, "Argument can't be null");
            _protoMapper = Preconditions.CheckNotNull(protoMapper, "Argument can't be null");
            _cache = Preconditions.CheckNotNull(cache, "Argument can't be null");
        }

        /// <summary>
        /// Each store created records its own start time, which later becomes the checkpoint.
        /// </summary>
        public WriteOnlyItemStore Create(Channel channel)
        {
            return new WriteOnlyItemStore(_store, _protoMapper, channel, _cache);
        }
    }

    public class WriteOnlyItemStore
    {
        private readonly int _version;
        private readonly DateTime _start;
        private readonly Bucket _itemsDraftsBucket;
        private readonly string _itemsCacheBucketName;
        private readonly BatchInserter<ItemProto> _batchInserter;
        private readonly string _channelName;
        private readonly BELBEDOR.Persistence.KV.Store _store;
        private readonly Core.Services.CacheStore _cache;

        internal WriteOnlyItemStore(BELBEDOR.Persistence.KV.Store store, DtoToProtoMapper protoMapper, Channel channel,
            Core.Services.CacheStore cache)
        {
            _store = store;
            _cache = cache;
            _channelName = channel.Name;
            _version = protoMapper.Version;
            // Captured at construction, so the checkpoint written by Commit is when this store was
            // created, not when it committed.
            _start = DateTime.UtcNow;

            _itemsDraftsBucket = store.Bucket(BucketNames.ItemDrafts(_channelName));
            _itemsCacheBucketName = BucketNames.ItemsCache(_channelName);
            var itemProtoBucket = new ItemProtoBucket(_itemsDraftsBucket, protoMapper);
            _batchInserter = new BatchInserter<ItemProto>(itemProtoBucket.PutAll);
        }

        public void Save(ItemProto item)
        {
            _batchInserter.Add(item);
        }

        public void CopyFrom(string commitId)
        {
            var itemsBackUpBucket = _store.Bucket(BucketNames.Items(_channelName, commitId));
            itemsBackUpBucket.CopyToBucket(_itemsDraftsBucket);
        }

        /// <summary>
        /// A null or empty commit id returns at once, and nothing is flushed, moved or recorded.
        /// </summary>
        public void Commit(string commitId)
        {
            if (String.IsNullOrEmpty(commitId))
            {
                return;
            }

            // Flushing first puts any buffered items into the drafts bucket before it is moved.
            // Truncating the target before the move leaves only the drafts in it.
            _batchInserter.Flush();
            var itemsBackUpBucket = _store.Bucket(BucketNames.Items(_channelName, commitId));

            itemsBackUpBucket.Truncate();
            _itemsDraftsBucket.MoveToBucket(itemsBackUpBucket);
            _store.Bucket(BucketNames.ItemsMetadata(_channelName, commitId)).Execute((trx) =>
            {
                trx.Put(ReadOnlyItemStore.VERSION, BytesConverter.ConvertInt(_version));
                trx.Put(ReadOnlyItemStore.CHECKPOINT, BytesConverter.ConvertDateTime(_start));
            });

            // The cache bucket is emptied last, after the new items and metadata are in place.
            _cache.Bucket(_itemsCacheBucketName).Truncate();
        }

        public void Rollback()
        {
            _itemsDraftsBucket.Truncate();
        }
    }
}
