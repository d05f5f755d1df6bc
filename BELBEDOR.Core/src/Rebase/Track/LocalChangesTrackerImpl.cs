/*
 * Stores, for each merged item, the local version it replaced, so a later rebase can find the
 * user's own edit. Records are keyed by a hash of the merged item and indexed by the local item's
 * locator. TrackChange deletes every record under a locator before storing a new one, which
 * normally leaves one record per locator. Find maps an item back to its recorded local version and
 * falls back to the item itself.
 */
using System.Collections.Generic;
using System.Linq;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Locator;
using BELBEDOR.Persistence;
using BELBEDOR.Persistence.Item;
using BELBEDOR.Persistence.KV;

namespace BELBEDOR.Core.Rebase.Track
{
    public class LocalChangesTrackerImpl : ILocalChangesTracker
    {
        private readonly ItemStore<LocalChange> _itemStore;

        private readonly LocalChangesStorer _storer = new LocalChangesStorer();

        public LocalChangesTrackerImpl(Bucket bucket)
        {
            _itemStore = new ItemStore<LocalChange>(bucket, _storer);
        }

        public Item Find(Item local)
        {
            // Tries the SerializeClean hash, then the Serialize hash, inside one read-only
            // transaction; with no match the argument is returned, so callers always get an item
            // to merge against.
            return _itemStore.ExecuteReadonly(trx =>
            {
                LocalChange localChange = _itemStore.FindByKeyTrx(_storer.Hash(local), trx);
                if (localChange != null)
                {
                    return localChange.Local;
                }
                else
                {
                    /*If hash is not found, it may be because the struct is from previous build, so let's try to look it up with OLD serialization */
                    localChange = _itemStore.FindByKeyTrx(_storer.HashOld(local), trx);
                    if (localChange != null)
                    {
                        return localChange.Local;
                    }
                    return local;
                }
            });
        }

        public void TrackChange(Item local, Item merged)
        {
            /* Remove local Change from store */
            Delete(local.Locator);
            // A null or unchanged merge leaves no record, which clears tracking for the locator;
            // any other merge stores a record mapping the merged item's hash to local.
            if (merged == null || local.Equals(merged))
            {
                return;
            }

            _itemStore.Upsert(new LocalChange(merged, local));
        }

        public IEnumerable<ItemLocator> FetchAllLocators()
        {
            return _itemStore.FindAll().Select(localChange => localChange.Local.Locator);
        }

        /* Track merged actually means remove the tracking, because merged changes are not local changes */
        public void TrackMerged(Item localItem)
        {
            // Example: a record maps hash(M) to local L. TrackMerged(X), with X sharing that
            // locator, finds L, and TrackChange(L, X) deletes the record. It then stores hash(X)
            // to L, unless X equals L, in which case nothing is stored.
            Item localItemOverride = FindByLocator(localItem);
            if (localItemOverride == null) {
                return;
            }
            TrackChange(localItemOverride, localItem);
        }

        public Item FindByLocator(Item item)
        {
            IList<LocalChange> sameLocator = _itemStore.FindByIndex(LocalChangesStorer.IndexLocator, _storer.SerializeLocatorToBytes(item.Locator));
            // Zero records and several records both yield null, so TrackMerged then does nothing.
            if (sameLocator.Count != 1)
            {
                return null;
            }

            return sameLocator[0].Local;
        }
        
        private void Delete(ItemLocator locator)
        {
            // Every key the locator index returns is deleted, one Delete call each.
            IList<byte[]> sameLocator = _itemStore.FindKeysByIndex(LocalChangesStorer.IndexLocator, _storer.SerializeLocatorToBytes(locator));
            foreach (var bytes in sameLocator)
            {
                _itemStore.Delete(bytes);
            }
        }
    }
}
