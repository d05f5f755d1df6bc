/*
 * Builds envelope stores that live in a per-channel bucket of the key-value store, and keeps a
 * cache from correlation ids to item locators. CreateAndInsert replaces a channel's stored
 * envelopes with new ones. Before the clear, the locators of the envelopes already stored are
 * copied into the cache; after the insert, new envelopes without a locator get one from the cache
 * by correlation id. The other Create overloads build stores over the same bucket name, differing
 * in how item types are resolved and in the type order given.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Google.Protobuf;
using NLog;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Dto.Hashing;
using BELBEDOR.Core.Dto.Serializer;
using BELBEDOR.Core.Locator;
using BELBEDOR.Core.Mapper;
using BELBEDOR.Core.Services;
using BELBEDOR.Persistence;
using BELBEDOR.Persistence.KV;

namespace BELBEDOR.Core.Transport.Internal.Refresh.Store
{
    using Logger = NLog.Logger;

    /// <summary>
    /// Factory for ItemEnvelopes
    /// </summary>
    public class ItemEnvelopesFactory
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        private readonly BELBEDOR.Persistence.KV.Store _store;
        private readonly CacheStore _cache;
        private readonly ItemMapper _itemMapper;

        internal ItemEnvelopesFactory(BELBEDOR.Persistence.KV.Store store, ItemMapper itemMapper, CacheStore cacheStore)
        {
            _store = Preconditions.CheckNotNull(store);
            _itemMapper = Preconditions.CheckNotNull(itemMapper);
            // A null cache store throws ArgumentException naming the parameter.
            _cache = cacheStore ?? throw new ArgumentException(null, nameof(cacheStore));
        }

        public ItemEnvelopeStore CreateAndInsert(RefreshOptions opts, IEnumerable<ItemEnvelope> items)
        {
            var channel = Preconditions.CheckNotNull(opts.Channel);

            // /!\ This method exposes an implementation details (put into the store)
            // It is kind of difficult to hide this since putting does not happen immediately in the store

            logger.Debug("storing ItemEnvelopes, channel={}", channel.Name);

            //1. create a new store instance
            ItemEnvelopeStore envelopes = Create(channel, opts.Order);
            // Read before the clear, so step 4 runs only when this store held envelopes
            // beforehand.
            var envelopesAreEmpty = envelopes.IsEmpty();

            //2. copy all ids
            var fetcher = CopyToCorrelationCache(channel, envelopes);

            //3. save all items
            _ = envelopes.Clear().PutAll(items);

            //4. reuse local locators if not provided by remote
            if (!envelopesAreEmpty)
                UpdateLocatorsFromCache(envelopes, fetcher);

            logger.Debug("storing ItemEnvelopes done");

            return envelopes;
        }

        /// <summary>
        /// Obtain locators from cache if itemEnvelopes do not have any locators
        /// </summary>
        private static void UpdateLocatorsFromCache(
            ItemEnvelopeStore itemEnvelopes,
            Func<string, ItemLocator> cache)
        {
            // Envelopes that already have a locator are kept. For the rest the correlation id is
            // looked up, and a miss leaves the envelope as stored.
            foreach (var envelope in itemEnvelopes)
            {
                if (envelope.Locator.IsEmpty())
                {
                    var correlationId = envelope.CorrelationId;
                    var locator = cache(correlationId);

                    if (locator != null)
                    {
                        // The record is copied with the new locator set on its inner item, and Put
                        // writes that copy back into the store.
                        var envelopeNew = envelope with
                        {
                            Item = envelope.Item with
                            {
                                Locator = locator
                            }

                        };

                        itemEnvelopes.Put(envelopeNew);
                    }
                }
            }
        }

        /// <summary>
        /// Copies locators from itemEnvelopes (if any) to correlation cache
        /// </summary>
        private Func<string, ItemLocator?> CopyToCorrelationCache(Channel channel, ItemEnvelopeStore itemEnvelopes)
        {
            // The cache bucket name is derived from the channel name.
            var bucketName = BucketNames.ItemsCorrelationsRepo(channel.Name);
            var bucket = _cache.Bucket(bucketName);

            //fill correlator store
            var hasher = HasherProvider.Borrow();
            try
            {
                // Pairs are collected and written in batches through BulkPut; the Flush after the
                // loop writes any pairs still held.
                var inserter = new BatchInserter<KeyValue>(pairs =>
                {
                    bucket.BulkPut(pairs, (transaction, value) =>
                    {
                        _ = transaction.Put(value);
                    });
                });

                foreach (var envelope in itemEnvelopes)
                {
                    if (!envelope.Locator.IsEmpty())
                    {
                        // The key is the UTF-8 bytes of the correlation id and the value is the
                        // locator serialized by the hasher. Envelopes with an empty locator are
                        // not cached.
                        var key = Encoding.UTF8.GetBytes(envelope.CorrelationId);
                        var locatorSerialized = hasher.Serialize(envelope.Locator);
                        var kv = new KeyValue(key, locatorSerialized);
                        inserter.Add(kv);
                    }
                }

                inserter.Flush();
            }
            finally
            {
                HasherProvider.Return(hasher);
            }

            // The returned lookup reads the bucket on each call and yields null for an unknown
            // correlation id.
            return corr =>
            {
                var bytes = bucket.Get(corr);
                if (bytes != null)
                {
                    return LocatorSerializer.DeserializeItemLocator(bytes);
                }
                return null;
            };
        }

        public ItemEnvelopeStore Create(RefreshOptions opts)
        {
            var channel = Preconditions.CheckNotNull(opts.Channel);
            return Create(channel, opts.Order);
        }

        /// <summary>
        /// Uses an empty type order.
        /// </summary>
        public ItemEnvelopeStore Create(Channel channel)
        {
            return Create(channel, new List<Type>());
        }

        /// <summary>
        /// Correlation ids are looked up through a new store over the channel's envelope bucket.
        /// </summary>
        public Func<ItemLocator, string?> CreateCorrelationIdFunc(Channel channel)
        {
            return Create(channel).GetCorrelationId;
        }

        /// <summary>
        /// Static variant over any store: its type resolver returns null for every item and no type
        /// order is given, so no ItemMapper is needed.
        /// </summary>
        public static ItemEnvelopeStore Create(BELBEDOR.Persistence.KV.Store store, Channel channel)
        {
            return new ItemEnvelopeStore(channel, CreateBucket(store, channel), _ => null, new List<Type>());
        }

        /// <summary>
        /// Instance stores resolve item types through the ItemMapper and follow the given type
        /// order.
        /// </summary>
        private ItemEnvelopeStore Create(Channel channel, IList<Type> order)
        {
            return new ItemEnvelopeStore(
                        channel,
                        CreateBucket(_store, channel),
                        item => _itemMapper.GetItemType(item),
                        order);
        }

        /// <summary>
        /// The bucket name depends only on the channel name, so every store built for a channel
        /// opens the same bucket name. That lets CreateAndInsert see the envelopes inserted
        /// earlier.
        /// </summary>
        private static Bucket CreateBucket(BELBEDOR.Persistence.KV.Store store, Channel channel)
        {
            return store.Bucket(BucketNames.ItemsEnvelopesRepo(channel.Name));
        }
    }
}
