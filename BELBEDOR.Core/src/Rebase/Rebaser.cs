/*
 * Computes the items to send when rebasing a local item set onto a remote one, given a common
 * base. AllChanges concatenates three lazy passes (removals, additions, modifications), and each
 * pass compares the three buckets by locator, asks the change tracker for the local override of an
 * item, and hands conflicts to the supplied RebaseStrategy. Every strategy merge goes through
 * ApplyMerged, which records the outcome in the tracker and, when the strategy returns null for an
 * item whose override differs from local, builds a revert item instead. Because the passes are
 * iterators, merges and tracker writes happen only as the result is enumerated, and again on each
 * re-enumeration.
 */
using System.Collections.Generic;
using System.Linq;
using NLog;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Dto.Builders;
using BELBEDOR.Core.Locator;
using BELBEDOR.Core.Mapper;
using BELBEDOR.Core.Rebase.Diff;
using BELBEDOR.Core.Rebase.Diff.Action;
using BELBEDOR.Core.Rebase.Strategy;
using BELBEDOR.Core.Rebase.Track;
using BELBEDOR.Core.Transport.Internal.Items;

namespace BELBEDOR.Core.Rebase
{
    public class Rebaser
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private readonly ItemBucket<Item> _base;
        private readonly ItemBucket<Item> _local;
        private readonly ItemBucket<Item> _remote;
        private readonly ItemDiffer _itemDiffer = new ItemDiffer();

        private readonly ILocalChangesTracker _localChangesTracker;

        /// <summary>
        /// With no separate base, local doubles as base and a tracker that records nothing is used,
        /// so each local item is its own override.
        /// </summary>
        public Rebaser(ItemBucket<Item> local, ItemBucket<Item> remote) : this(local, local, remote, new NoopLocalChangesTracker())
        {
            
        }

        public Rebaser(ItemBucket<Item> aBase, ItemBucket<Item> local, ItemBucket<Item> remote,
            ILocalChangesTracker localChangesTracker)
        {
            // Each argument passes through Preconditions.CheckNotNull, and its result is what gets
            // stored.
            _local = Preconditions.CheckNotNull(local);
            _base = Preconditions.CheckNotNull(aBase);
            _remote = Preconditions.CheckNotNull(remote);
            _localChangesTracker = Preconditions.CheckNotNull(localChangesTracker);
        }

        /// <summary>
        /// Wraps each change for the given channel and copies the item's CorrelationId onto the
        /// envelope; like AllChanges, this stays lazy until enumerated.
        /// </summary>
        public IEnumerable<ItemEnvelope> AllChangesAsEnvelopes(Channel channel, RebaseStrategy strategy)
        {
            return AllChanges(strategy)
                .Select(x => new ItemEnvelope
                {
                    Channel = channel,
                    Item = x,
                    CorrelationId = x.CorrelationId
                });
        }

        /// <summary>
        /// The trace dump runs at call time because this method is not an iterator; the three
        /// passes run only when the result is enumerated, in the order removals, additions,
        /// modifications.
        /// </summary>
        public IEnumerable<Item> AllChanges(RebaseStrategy strategy)
        {
            DumpTraceIfEnabled();
            return RemovedItems(strategy)
                .Concat(AddedItems(strategy))
                .Concat(ModifiedItems(strategy));
        }

        public IEnumerable<Item> AddedItems(RebaseStrategy strategy)
        {
            // Walks _remote.Minus(_base); when local has no item with that locator, an ADD copy of
            // the remote item is emitted with no strategy involved.
            foreach (Item remoteItem in _remote.Minus(_base))
            {
                Item localItem = _local.FindByLocator(remoteItem.Locator);
                if (localItem == null)
                {
                    yield return new ItemBuilder(remoteItem)
                    {
                        Action = Action.ADD
                    }.Build();

                    continue;
                }

                // Local already holds the item, so the strategy merges the remote addition into
                // the tracked override, and localItem serves as both the local and the old item
                // for a possible revert.
                Item localItemOverride = _localChangesTracker.Find(localItem);
                Item merged = strategy.MergeAdded(remoteItem, localItemOverride);
                logger.Trace("Strategy={}", strategy.GetType().Name);
                logger.Trace("remoteItem={}", remoteItem);

                merged = ApplyMerged(localItemOverride, merged, localItem, localItem);
                if (merged != null)
                {
                    yield return merged;
                }
            }
        }

        public IEnumerable<Item> RemovedItems(RebaseStrategy strategy)
        {
            // Walks _base.Minus(_remote), the candidates for removal.
            foreach (Item removedItem in _base.Minus(_remote))
            {
                Item localItem = _local.FindByLocator(removedItem.Locator);

                Item localItemOverride;
                if (localItem == null)
                {
                    // The item is skipped only when the tracker returns null here; otherwise a
                    // copy of the override with an empty shape list stands in as the local item.
                    // With NoopLocalChangesTracker, Find returns removedItem itself, which equals
                    // removedItem, so a plain REMOVE is emitted.
                    localItemOverride = _localChangesTracker.Find(removedItem);
                    if (localItemOverride == localItem)
                    {
                        continue; /* Removed in both browsers! */
                    }
                    localItem = new ItemBuilder(localItemOverride)
                    {
                        Shapes = new List<ShapeBuilder>()
                    }.Build();
                }
                else
                {
                    localItemOverride = _localChangesTracker.Find(localItem);
                }

                // An override equal to the removed base item means there is no local edit, so a
                // plain REMOVE follows; any other override goes to the strategy.
                if (!removedItem.Equals(localItemOverride))
                {
                    /* If the versions differ, May be there are changes, have to check strategy */

                    Item merged = strategy.MergeRemoved(removedItem, localItem);
                    merged = ApplyMerged(localItemOverride, merged, localItem, localItem);
                    if (merged != null)
                    {
                        yield return merged;
                    }
                }
                else
                {
                    yield return new ItemBuilder(removedItem)
                    {
                        Action = Action.REMOVE
                    }.Build();
                }
            }
        }

        public IEnumerable<Item> ModifiedItems(RebaseStrategy strategy)
        {
            // Only locators present in base, remote and local are considered, and a remote item
            // equal to the override needs nothing.
            foreach (Item baseItem in _base.FetchAll())
            {
                Item remoteItem = _remote.FindByLocator(baseItem.Locator);
                if (remoteItem == null)
                {
                    continue; /* Item is NOT present in "THEIRS" */
                }
                Item localItem = _local.FindByLocator(baseItem.Locator);
                if (localItem == null)
                {
                    continue; /* Item is NOT present in "LOCAL" (but present in: "THEIRS"?) */
                }

                Item localItemOverride = _localChangesTracker.Find(localItem);
                if (remoteItem.Equals(localItemOverride))
                {
                    continue; /* Versions are the same, NO changes NEEDED */
                }

                Item merged = strategy.MergeModifiedItems(remoteItem, baseItem, localItemOverride);

                logger.Trace("Strategy={}", strategy.GetType().Name);
                logger.Trace("remoteItem={}", remoteItem);

                // baseItem is passed as the old item, so a revert rebuilds from the base version
                // rather than from local.
                merged = ApplyMerged(localItemOverride, merged, localItem, baseItem);
                if (merged == null)
                {
                    continue;
                }

                yield return merged;
            }
        }

        private Item ApplyMerged(Item localItemOverride, Item merged, Item localItem, Item oldItem)
        {
            // The tracker is updated before any revert. With LocalChangesTrackerImpl, a null merge
            // deletes the records for the override's locator even when a revert item is emitted
            // afterwards. A null merge stays null when local equals its override.
            _localChangesTracker.TrackChange(localItemOverride, merged);

            if (merged == null && localItem != localItemOverride)
            {
                merged = RevertToLocal(oldItem, localItem, localItemOverride);
            }

            if (logger.IsTraceEnabled)
            {
                logger.Trace("localItem={}", localItem);
                if (localItemOverride != localItem)
                {
                    logger.Trace("localItemOverride={}", localItemOverride);
                }
                logger.Trace("mergedItem={}", merged);
            }
            return merged;
        }

        /** To avoid creating local changes due to merges that end up being the same */
        private Item RevertToLocal(Item oldItem, Item localItem, Item localItemOverride)
        {
            /* To revert local changes we just need to take local and apply the difference it has from the old base and the local Override */
            var diffActions = new List<DiffAction>();
            // Actions from comparing local with the old item come first, then those from the old
            // item to the override, and all of them are applied to local in that order.
            diffActions.AddRange(_itemDiffer.Diff(localItem, oldItem));
            diffActions.AddRange(_itemDiffer.Diff(oldItem, localItemOverride));

            return _itemDiffer.Apply(localItem, diffActions);
        }

        private void DumpTraceIfEnabled()
        {
            // Returns early so the three buckets are not fetched when tracing is off.
            if (!logger.IsTraceEnabled)
            {
                return;
            }

            TraceDump("BASE", _base);
            TraceDump("LOCAL", _local);
            TraceDump("REMOTE", _remote);
        }

        private static void TraceDump(string name, ItemBucket<Item> bucket)
        {
            logger.Trace(name);
            foreach (Item item in bucket.FetchAll())
            {
                // The @ in the NLog template logs the item's structure rather than its string
                // form.
                logger.Trace("{@Item}", item);
            }
        }
    }
}
