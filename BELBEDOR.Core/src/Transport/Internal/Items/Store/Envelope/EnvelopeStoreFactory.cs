/*
 * Creates one EnvelopeStore per call, backed by the cache bucket whose name BucketNames derives
 * from the channel name; every store it creates shares the same cache and mapper.
 */
using BELBEDOR.Core.Services;
using BELBEDOR.Core.Transport.Internal.Refresh;

namespace BELBEDOR.Core.Transport.Internal.Items.Store.Envelope
{
    public class EnvelopeStoreFactory
    {
        private readonly CacheStore _cache;
        private readonly ItemProtoMapper _itemProtoMapper;

        internal EnvelopeStoreFactory(CacheStore cache, ItemProtoMapper itemProtoMapper)
        {
            _cache = Preconditions.CheckNotNull(cache, "Argument can't be null");
            _itemProtoMapper = Preconditions.CheckNotNull(itemProtoMapper, "Argument can't be null");
        }

        public EnvelopeStore Create(Channel channel)
        {
            var bucketName = BucketNames.ItemsRepoRefresh(channel.Name);
            return new EnvelopeStore(_cache.Bucket(bucketName), _itemProtoMapper, channel);
        }
    }
}
