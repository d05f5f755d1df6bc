using System;
using System.Collections.Generic;
using System.Linq;

namespace BELBEDOR.Persistence.KV
{
    /// <summary>
    /// A set of named buckets. A name "parent/child" makes child a sub-bucket of parent: dropping
    /// or renaming a bucket takes its sub-buckets along. Storage back ends override the virtual
    /// members; the base has no storage of its own.
    /// </summary>
    public abstract class Store : Transactioner, IDisposable
    {
        public virtual IUserTransaction<Transaction> CreateTransaction()
        {
            throw NotSupported();
        }

        public virtual IUserTransaction<TransactionReadonly> CreateReadonlyTransaction()
        {
            throw NotSupported();
        }

        /// <summary>
        /// Creates the bucket if it does not exist yet.
        /// </summary>
        public Bucket Bucket(string name)
        {
            var bucketName = new BucketName(name);
            if (!BucketExists(bucketName))
            {
                try
                {
                    CreateBucket(bucketName);
                }
                catch (BucketAlreadyExistsException) { }
            }

            return CreateBucketInstance(bucketName);
        }

        public bool BucketExists(string name)
        {
            return BucketExists(new BucketName(name));
        }

        public virtual bool BucketExists(BucketName bucketName)
        {
            throw NotSupported();
        }

        /// <summary>
        /// Every bucket whose name starts with the prefix, the bucket named by it included.
        /// </summary>
        public virtual IEnumerable<string> FindAllBucketsByPrefix(string prefix)
        {
            throw NotSupported();
        }

        /// <summary>
        /// The full names of the first-level sub-buckets of parent, e.g. "a/b" for parent "a" when
        /// "a/b/c" exists.
        /// </summary>
        public IEnumerable<string> ListSubBuckets(string parent)
        {
            var prefix = parent + "/";
            return FindAllBucketsByPrefix(prefix)
                .Where(name => name.StartsWith(prefix, StringComparison.Ordinal))
                .Select(name =>
                {
                    var end = name.IndexOf('/', prefix.Length);
                    return end < 0 ? name : name.Substring(0, end);
                })
                .Distinct()
                .ToList();
        }

        public void DropBucket(string bucketName)
        {
            DropBuckets(new List<string> { bucketName });
        }

        public virtual void DropBucket(BucketName bucketName)
        {
            throw NotSupported();
        }

        /// <summary>
        /// Drops the named buckets together with their sub-buckets.
        /// </summary>
        public void DropBuckets(IList<string> bucketNames)
        {
            DropBucketsViaNames(bucketNames
                .SelectMany(WithSubBuckets)
                .Distinct()
                .Select(name => new BucketName(name))
                .ToList());
        }

        protected virtual void DropBucketsViaNames(IList<BucketName> bucketsToDelete)
        {
            foreach (var bucket in bucketsToDelete)
            {
                DropBucket(bucket);
            }
        }

        /// <summary>
        /// Gives the bucket and its sub-buckets the destination name in place of the source name;
        /// an existing destination bucket is replaced.
        /// </summary>
        public void Rename(string source, string destination)
        {
            foreach (var name in WithSubBuckets(source).ToList())
            {
                RenameSingle(name, destination + name.Substring(source.Length));
            }
        }

        protected virtual void RenameSingle(string source, string destination)
        {
            throw NotSupported();
        }

        /// <summary>
        /// Removes every bucket.
        /// </summary>
        public virtual void Truncate()
        {
            throw NotSupported();
        }

        public virtual Bucket CreateBucketInstance(BucketName name)
        {
            return new Bucket(name, this);
        }

        /// <summary>
        /// Throws BucketAlreadyExistsException when the name is taken.
        /// </summary>
        public virtual void CreateBucket(BucketName name)
        {
            throw NotSupported();
        }

        public virtual void Dispose()
        {
        }

        private IEnumerable<string> WithSubBuckets(string name)
        {
            // The back end's prefix match may be looser (e.g. case-insensitive), so names are
            // checked again exactly.
            return FindAllBucketsByPrefix(name)
                .Where(found => found == name || found.StartsWith(name + "/", StringComparison.Ordinal));
        }

        private NotSupportedException NotSupported()
        {
            return new NotSupportedException(GetType().Name + " has no storage of its own");
        }
    }
}
