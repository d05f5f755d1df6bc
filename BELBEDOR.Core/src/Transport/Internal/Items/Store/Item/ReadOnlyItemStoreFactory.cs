/*
 * Builds a ReadOnlyItemStore for a channel at one commit. It opens the metadata and items buckets
 * by name and wraps the items bucket in an ItemProtoBucket with the shared mapper. The async
 * overload first gets the channel's commit id from the commit store's GetOrGenesis, then delegates
 * to the synchronous one.
 */
using System.Threading.Tasks;
using BELBEDOR.Core.Commit;
using BELBEDOR.Core.Transport.Internal.Publish;
using BELBEDOR.Persistence.KV;

namespace BELBEDOR.Core.Transport.Internal.Items.Store.Item {
    using Store = BELBEDOR.Persistence.KV.Store;

    public class ReadOnlyItemStoreFactory {
        private readonly Store _store;
        private readonly DtoToProtoMapper _dtoToProtoMapper;
        private readonly ICommitStore _commitStore;

        public ReadOnlyItemStoreFactory(Store store, DtoToProtoMapper dtoToProtoMapper, ICommitStore commitStore) {
            _store = Preconditions.CheckNotNull(store, "Argument can't be null");
            _dtoToProtoMapper = Preconditions.CheckNotNull(dtoToProtoMapper, "Argument can't be null");
            _commitStore = Preconditions.CheckNotNull(commitStore, "Argument can't be null");
        }

        public async Task<ReadOnlyItemStore> Create(Channel channel) {
            var commitId = await _commitStore.GetOrGenesis(channel.Name);
            return Create(channel, commitId);
        }

        public ReadOnlyItemStore Create(Channel channel, string commitId) {
            var metadataBucket = _store.Bucket(BucketNames.ItemsMetadata(channel.Name, commitId));
            // The same items bucket is passed both raw and wrapped, so both views read the same
            // data.
            var itemsBucket = _store.Bucket(BucketNames.Items(channel.Name, commitId));
            var itemProtoBucket = new ItemProtoBucket(itemsBucket, _dtoToProtoMapper);
            return new ReadOnlyItemStore(metadataBucket, itemsBucket, itemProtoBucket);
        }
    }
}
