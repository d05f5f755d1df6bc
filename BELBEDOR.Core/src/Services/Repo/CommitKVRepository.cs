/*
 * Keeps one commit id string per channel id in a single key-value bucket. The store-and-name
 * constructor opens the named bucket and passes it to the bucket constructor.
 */
using System;
using BELBEDOR.Persistence.KV;

namespace BELBEDOR.Core.Services.Repo
{
    internal class CommitKVRepository
    {
        private readonly Bucket _bucket;

        /// <param name="store">The store for storing commits</param>
        /// <param name="bucketName">The bucket name for storing commits</param>
        public CommitKVRepository(Store store, string bucketName) : this(store.Bucket(bucketName))
        {
        }

        /// <param name="bucket">The bucket for storing commits</param>
        public CommitKVRepository(Bucket bucket)
        {
            _bucket = Preconditions.CheckNotNull(bucket, "Argument can't be null");
        }

        public string Get(string channelId)
        {
            // A null channel id throws ArgumentException before the bucket is read. CommitStore
            // treats a null result as meaning there is no entry.
            return _bucket.GetString(channelId ?? throw new ArgumentException(null, nameof(channelId)));
        }

        public void Save(string channelId, string commitId)
        {
            // Both arguments are checked before Put. A null commit id throws instead of being
            // stored, so any value saved through this method is non-null.
            _bucket.Put(channelId ?? throw new ArgumentException(null, nameof(channelId)), 
                commitId ?? throw new ArgumentException(null, nameof(commitId))); 
        }

        public void Delete(string channelId)
        {
            _bucket.Delete(channelId ?? throw new ArgumentException(null, nameof(channelId)));
        }

        public void Truncate()
        {
            // Empties every entry in this bucket, across all channels.
            _bucket.Truncate();
        }
    }
}
