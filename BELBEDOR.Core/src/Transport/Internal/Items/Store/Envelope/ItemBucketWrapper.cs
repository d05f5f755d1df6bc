/*
 * Presents stored envelopes as an ItemBucket of Item DTOs, finding them through the locator index
 * and converting each one with ItemProtoMapper as it is read. Lookup and set difference both
 * depend on AsKey producing the same bytes as the index key written for that locator.
 */
using System.Collections.Generic;
using System.Linq;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Dto.Builders;
using BELBEDOR.Core.Dto.Hashing;
using BELBEDOR.Core.Locator;
using BELBEDOR.Core.Transport.Internal.Refresh;
using BELBEDOR.Grpc.Service;
using BELBEDOR.Persistence.Item;

namespace BELBEDOR.Core.Transport.Internal.Items.Store.Envelope
{
    using Item = BELBEDOR.Core.Dto.Item;

    internal class ItemBucketWrapper : ItemBucket<Item>
    {
        private readonly ItemStore<ExternalItemServerEnvelope> _itemStore;
        private readonly ItemProtoMapper _itemProtoMapper;

        public ItemBucketWrapper(ItemStore<ExternalItemServerEnvelope> itemStore, ItemProtoMapper itemProtoMapper)
        {
            _itemStore = Preconditions.CheckNotNull(itemStore, "Argument can't be null");
            _itemProtoMapper = Preconditions.CheckNotNull(itemProtoMapper, "Argument can't be null");
        }

        public override Item FindByLocator(ItemLocator locator)
        {
            // Returns the first matching envelope's item, or null when nothing matches or that
            // envelope maps to no item.
            return _itemStore.FindByIndex("locator", AsKey(locator))
                .Select(e => _itemProtoMapper.GetItemDto(e)?.Build())
                .FirstOrDefault();
        }

        /// <summary>
        /// Walks every locator index key and yields the items of its envelopes lazily, skipping
        /// envelopes the mapper can't turn into an item.
        /// </summary>
        public override IEnumerable<Item> FetchAll()
        {
            var keySet = _itemStore.GetIndexKeys("locator");

            foreach (var key in keySet)
            {
                var envelopes = _itemStore.FindByIndex("locator", key);
                foreach (var envelope in envelopes)
                {
                    var itemDto = _itemProtoMapper.GetItemDto(envelope);
                    if (itemDto != null) yield return itemDto.Build();
                }
            }
        }

        /// <summary>
        /// Keeps the items whose locator key the other side reports as absent; if this bucket holds
        /// A and B and the other contains B, only A is returned.
        /// </summary>
        public override IEnumerable<Item> Minus(System.Func<byte[], bool> otherContains)
        {
            return FetchAll().Where(current => !otherContains(AsKey(current.Locator)));
        }

        public override bool ContainsKey(byte[] key)
        {
            return _itemStore.IndexContains("locator", key);
        }

        private static byte[] AsKey(ItemLocator locator)
        {
            return HasherProvider.Execute(s => s.Serialize(locator));
        }
    }
}
