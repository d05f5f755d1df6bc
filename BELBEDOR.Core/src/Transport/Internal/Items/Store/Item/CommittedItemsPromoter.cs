/*
 * Carries a channel's item data forward to a new commit id and then drops the old data. If no
 * items bucket exists for the new commit, every bucket named with the old commit's items prefix is
 * copied under a name using the new id, and the local-change buckets are copied the same way. If
 * that bucket already exists, nothing is copied. Cleanup runs on every call and drops every
 * first-level bucket under the channel's items parent whose last name segment is not the new
 * commit id.
 */
using System.IO;
using System.Linq;
using BELBEDOR.Core.Services.Repo;
using BELBEDOR.Persistence.KV;

namespace BELBEDOR.Core.Transport.Internal.Items.Store.Item {
    using Store = BELBEDOR.Persistence.KV.Store;

    public class CommittedItemsPromoter : IOnCommittedListener {
        private readonly Store store;

        public CommittedItemsPromoter(Store store) {
            this.store = Preconditions.CheckNotNull(store, "Argument can't be null");
        }

        public void OnCommitted(string channelId, string oldCommitId, string newCommitId) {
            if (CopyItemsIfNeeded(channelId, oldCommitId, newCommitId)) {
                // Local changes are copied only when the items were copied in this call.
                CopyLocalChangesIfNeeded(channelId, oldCommitId, newCommitId);
            }
            // Cleanup runs even when nothing was copied.
            CleanUpStore(channelId, newCommitId);
        }

        private void CopyLocalChangesIfNeeded(string channelId, string oldCommitId, string newCommitId) {
            var prefix = BucketNames.ItemsLocalChanges(channelId, oldCommitId);
            CopyBucketWithSubBuckets(oldCommitId, newCommitId, prefix);
        }

        /// <summary>
        /// Returns true only when it copied. An existing items bucket for the new commit is left as
        /// it is.
        /// </summary>
        private bool CopyItemsIfNeeded(string channelId, string oldCommitId, string newCommitId) {
            var itemsBucketForNewCommitId = BucketNames.Items(channelId, newCommitId);
            if (store.BucketExists(itemsBucketForNewCommitId)) {
                return false;
            }
            
            var prefix = BucketNames.Items(channelId, oldCommitId);
            CopyBucketWithSubBuckets(oldCommitId, newCommitId, prefix);
            
            return true;
        }

        private void CopyBucketWithSubBuckets(string oldCommitId, string newCommitId, string prefix) {
            var subBucketNames = store.FindAllBucketsByPrefix(prefix);
            foreach (var subItemBucketName in subBucketNames) {
                // Replace changes every occurrence of the old id in the name, not only the commit
                // segment.
                var subBucketNameNew = subItemBucketName.Replace(oldCommitId, newCommitId);
                store.Bucket(subItemBucketName).CopyToBucket(store.Bucket(subBucketNameNew));
            }
        }

        public void CleanUpStore(string channelId, string newCommitId) {
            var subBucketsFirstLevel = store.ListSubBuckets(BucketNames.ItemsParent(channelId));
            var bucketsToDelete = subBucketsFirstLevel.Select(bucket => new {
                    bucket,
                    folderName = Path.GetFileName(bucket)
                })
                .Where(a => !newCommitId.Equals(a.folderName))
                .Select(a => a.bucket)
                .ToList();
            store.DropBuckets(bucketsToDelete);
            
        }

      
    }
}
