/*
 * Wraps a required key-value store and hands out its named buckets by passing each lookup straight
 * to that store.
 */
using BELBEDOR.Persistence.KV;

namespace BELBEDOR.Core.Services
{
    internal class CacheStore
    {
        private readonly Store _store;

        public CacheStore(Store store)
        {
            _store = store ?? throw new System.ArgumentException(null, nameof(store));
        }

        public Bucket Bucket(string name)
        {
            return _store.Bucket(name);
        }
    }
}
