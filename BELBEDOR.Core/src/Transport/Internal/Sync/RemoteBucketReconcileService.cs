/*
 * Builds the views that a Rebaser compares for one channel. The base is read from the item store
 * at the channel's last commit, or at genesis if there is none. The local bucket comes from the
 * caller. The remote bucket is derived from the base by applying the incoming server envelopes.
 * RemoteBuilder does that derivation: it copies the base into a stored remote bucket keyed by
 * channel and commit, drops archived items, and merges every other envelope onto its base item as
 * a diff. ApplySideEffects walks the locally changed locators and marks each matching current item
 * as merged.
 */
using System;
using System.Collections.Immutable;
using System.Threading.Tasks;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Locator;
using BELBEDOR.Core.Mapper;
using BELBEDOR.Core.Rebase;
using BELBEDOR.Core.Rebase.Diff;
using BELBEDOR.Core.Rebase.Diff.Action;
using BELBEDOR.Core.Rebase.Track;
using BELBEDOR.Core.Transport;
using BELBEDOR.Core.Transport.Internal.Items;
using BELBEDOR.Core.Transport.Internal.Items.Store.Envelope;
using BELBEDOR.Core.Transport.Internal.Items.Store.Item;
using BELBEDOR.Core.Transport.Internal.Publish;
using BELBEDOR.Core.Transport.Internal.Refresh.Store;
using BELBEDOR.Grpc.Service;
using BELBEDOR.Core.Commit;
using BELBEDOR.Persistence;
using BELBEDOR.Persistence.KV;

namespace BELBEDOR.Core.Transport.Internal.Sync
{
    public class RemoteBucketReconcileService
    {
        private readonly DtoToProtoMapper _protoMapper;
        private readonly ICommitStore _commitStore;
        private readonly Store _store;
        private readonly ReadOnlyItemStoreFactory _itemStoreFactory;
        /// <summary>
        /// Holds the provider's CreateBucket, which returns an ItemDtoBucket; it fits this field
        /// because the result type of Func is covariant.
        /// </summary>
        private readonly Func<Channel, ItemBucket<Item>> _allItemsProvider;

        public RemoteBucketReconcileService(DtoToProtoMapper protoMapper,
            ICommitStore commitStore,
            Store store,
            ReadOnlyItemStoreFactory itemStoreFactory,
            AllItemsProvider allItemsProvider)
        {
            _protoMapper = Preconditions.CheckNotNull(protoMapper);
            _commitStore = Preconditions.CheckNotNull(commitStore);
            _store = Preconditions.CheckNotNull(store);
            _itemStoreFactory = Preconditions.CheckNotNull(itemStoreFactory);
            _allItemsProvider = Preconditions.CheckNotNull<Func<Channel, ItemDtoBucket>>(allItemsProvider.CreateBucket);
        }

        public async Task<Rebaser> CreateRebaser(Channel channel, ItemBucket<Item> local,
            EnvelopeStore envelopeStore)
        {
            var channelName = channel.Name;
            // Falls back to the genesis commit when the channel has none, so the base, the remote
            // bucket and the change tracker all use one commit id.
            var commitId = await _commitStore.GetOrGenesis(channelName);
            var @base = new ItemDtoBucket(_itemStoreFactory.Create(channel, commitId).ItemProtoBucket);
            var remote = CreateRemoteBuilder(channel, commitId).BuildRemote(@base, envelopeStore);
            // The change tracker reads the local-changes bucket named for this channel and this
            // commit id.
            return new Rebaser(@base, local, remote, CreateLocalChangesTracker(channelName, commitId));
        }

        public async Task<Rebaser> CreateRebaserForLocalDiff(Channel channel, ItemDtoBucket local,
            EnvelopeStore envelopeStore)
        {
            var channelName = channel.Name;
            var commitId = await _commitStore.GetOrGenesis(channelName);
            // Here the caller's local bucket acts as the base for the remote view, so the Rebaser
            // compares local state directly against local state with the envelopes applied.
            var remote = CreateRemoteBuilder(channel, commitId).BuildRemote(local, envelopeStore);
            return new Rebaser(local, remote);
        }

        public async Task ApplySideEffects(Channel channel)
        {
            var channelName = channel.Name;
            var commitId = await _commitStore.GetOrGenesis(channelName);
            var locallyChanged = CreateLocalChangesTracker(channelName, commitId);
            var items = _allItemsProvider(channel);
            // Locators whose item no longer exists in the current bucket are skipped, so only
            // items that are still present get recorded as merged.
            foreach (var locator in locallyChanged.FetchAllLocators())
            {
                var item = items.FindByLocator(locator);
                if (item == null) continue;
                locallyChanged.TrackMerged(item);
            }
        }

        private LocalChangesTrackerImpl CreateLocalChangesTracker(string channelName, string commitId)
        {
            return new LocalChangesTrackerImpl(_store.Bucket(BucketNames.ItemsLocalChanges(channelName, commitId)));
        }

        private RemoteBuilder CreateRemoteBuilder(Channel channel, string commitId)
        {
            return new RemoteBuilder(CreateItemEnvelopeStore(channel), CreateRemoteBucket(channel, commitId),
                _protoMapper);
        }

        private ItemDtoBucket CreateRemoteBucket(Channel channel, string commitId)
        {
            return new ItemDtoBucket(new ItemProtoBucket(_store.Bucket(BucketNames.ItemsRemote(channel.Name, commitId)), _protoMapper));
        }

        private ItemEnvelopeStore CreateItemEnvelopeStore(Channel channel)
        {
            return ItemEnvelopesFactory.Create(_store, channel);
        }

        /// <summary>
        /// Each builder writes into the remote bucket it was given, so BuildRemote replaces that
        /// bucket's earlier contents for the channel and commit.
        /// </summary>
        public class RemoteBuilder
        {
            /** Holds incoming server envelopes */
            private readonly ItemEnvelopeStore _envelopesStore;

            /** Indexed by correlation id */
            private readonly ItemDtoBucket _remote;

            private readonly DtoToProtoMapper _protoMapper;

            public RemoteBuilder(ItemEnvelopeStore envelopesStore, ItemDtoBucket remote, DtoToProtoMapper protoMapper)
            {
                _envelopesStore = Preconditions.CheckNotNull(envelopesStore);
                _remote = Preconditions.CheckNotNull(remote);
                _protoMapper = Preconditions.CheckNotNull(protoMapper);
            }

            public ItemDtoBucket BuildRemote(ItemDtoBucket aBase, EnvelopeStore envelopeStore)
            {
                // clone the aBase version, to being with
                // envelopes always represents the global truth for the remote state
                _remote.CloneFrom(aBase);

                // Writes are batched, and queued entries are only certain to reach the bucket
                // after the Flush calls that follow the loop.
                var itemInserter = new BatchInserter<Item>(_remote.PutAll);
                var removeInserter = new BatchInserter<ItemLocator>(_remote.RemoveAll);
                var diffUtils = new ItemDiffer();

                foreach (var envelope in envelopeStore.FetchAllProtos())
                {
                    // collect archived items and remove them in batch later
                    if (envelope.CorrelationTree.Status.Equals("archived"))
                    {
                        // Archived entries are removed by the locator in their correlation tree
                        // and are never merged. The status match is exact and case-sensitive.
                        removeInserter.Add(
                            ItemLocator.FromDict(envelope.CorrelationTree.LocatorMap));
                        continue;
                    }

                    var remoteDto = ConvertToItemDto(envelope);
                    // we use correlation id from our local base version of the item 
                    // as remote correlations are allocated on the source side
                    var remoteItem = aBase.FindByLocator(remoteDto.Locator) ?? remoteDto;
                    // the envelope might contain only part of the whole item schema, while
                    // the client might hold more shapes or attributes local to itself.
                    // for the diff computation, we want to create a remote view that
                    // respects this local schema...
                    var baseItemDto = GetPreviousItemDto(remoteItem, remoteDto);
                    // The diff runs from the stripped base view to the envelope's item. Deleted
                    // links are then added as relation removals.
                    var actions = diffUtils.Diff(baseItemDto, remoteDto);
                    foreach (var locator in ServerEnvelope.FindDeletedLinks(envelope))
                    {
                        // seems like we only need to remove relations on the client side
                        actions.Add(RemoveRelationDiffAction.From(locator));
                    }

                    // ForceApply writes the actions onto remoteItem. When the base has no item at
                    // that locator, the envelope item's diff is applied to the envelope item
                    // itself.
                    itemInserter.Add(diffUtils.ForceApply(remoteItem, actions));
                }


                // Pending removals are written before pending puts.
                removeInserter.Flush();
                itemInserter.Flush();


                return _remote;
            }

            private Item ConvertToItemDto(ExternalItemServerEnvelope envelope)
            {
                var remote = _protoMapper.FromEnvelope(envelope);
                var locator = FetchLocator(remote);
                // When the locator needs no replacement, the mapped item is returned unchanged and
                // no copy is made.
                if (locator == remote.Locator) return remote;
                return remote with {Locator = locator};
            }

            private ItemLocator FetchLocator(Item remoteItem)
            {
                var locator = remoteItem.Locator;
                
                // type attributes do not have locators
                // we try to fetch the latest locator from our store
                // when none is found, keep null as locator value
                if (!locator.IsEmpty()) return locator;
                // Only an empty locator leads to this lookup, which searches the channel's item
                // envelope store by the item's correlation id.
                var envelope = _envelopesStore.ByCorrelationId(remoteItem.CorrelationId);
                if (envelope != null)
                {
                    return envelope.Locator;
                }

                // If no envelope has that correlation id, the empty locator is kept.
                return locator;
            }


            private static Item GetPreviousItemDto(Item baseItem, Item remoteItem)
            {
                // Equal items need no stripping, and that includes the case where no base item was
                // found and remoteDto itself was passed in. The diff then starts from the envelope
                // item itself.
                if (remoteItem == baseItem)
                {
                    return remoteItem;
                }


                var baseBuilder = new Dto.Builders.ItemBuilder(baseItem);
                // Each shape of the base item is kept but loses its relations and attributes, so
                // every relation and attribute the envelope carries shows up in the diff as a
                // change.
                foreach (var shapeBuilder in baseBuilder.Shapes)
                {
                    shapeBuilder.Relations = new System.Collections.Generic.List<Dto.Builders.RelationBuilder>();
                    shapeBuilder.Attributes = new System.Collections.Generic.Dictionary<string, Dto.Value>();
                }

                return baseBuilder.Build();
            }
        }
    }
}
