/*
 * Builds the item sources a full publish reads from. GetAllItems joins the native provider's items
 * with the item mapper's items, and MapNativeItems turns each one into an Item and then into an
 * ItemProto. CreateCached empties the channel's cache bucket and hands an Items object three
 * things: the bucket, a lazy enumerator of all mapped protos, and the mapping function. No source
 * is read until that enumerator is first used.
 */
using System.Collections.Generic;
using System.Linq;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Enumerator;
using BELBEDOR.Core.Services;
using BELBEDOR.Core.Transport.Internal.Publish;
using System;

namespace BELBEDOR.Core.Transport.Internal.Items
{
    public class AllItemsProvider
    {
        private readonly ItemMapper _itemMapper;
        private readonly INativeItemsProviderV2 _nativeItemsProvider;
        private readonly CacheStore _store;
        private readonly DtoToProtoMapper _protoMapper;

        internal AllItemsProvider(ItemMapper itemMapper, INativeItemsProviderV2 nativeItemsProvider, CacheStore store, DtoToProtoMapper protoMapper)
        {
            _itemMapper = Preconditions.CheckNotNull(itemMapper, "Argument can't be null");
            _nativeItemsProvider = Preconditions.CheckNotNull(nativeItemsProvider, "Argument can't be null");
            _store = Preconditions.CheckNotNull(store, "Argument can't be null");
            _protoMapper = Preconditions.CheckNotNull(protoMapper, "Argument can't be null");
        }

        public Items CreateCached(Channel channel)
        {
            var bucket = _store.Bucket(BucketNames.ItemsCache(channel.Name));
            // Clearing the bucket first means each call starts the channel's cache empty.
            // CreateBucket goes through here too, so it also empties it.
            bucket.Truncate();

            return new Items(new ItemProtoBucket(bucket, _protoMapper), GetAllItemProtos(channel), MapNativeItems);
        }

        public ItemDtoBucket CreateBucket(Channel ch) => CreateCached(ch).AsDtoBucket();

        public IEnumerator<object> GetAllItems(Channel channel)
        {
            // Native items come first, then the mapper's items. Both are yielded as object so a
            // single mapping path handles them.
            return Enumerators.Concat<object>(
                _nativeItemsProvider.FindAllBy(channel),
                _itemMapper.FindAllItems(channel)
            ).CastTo<object>();
        }

        private Lazy<IEnumerator<ItemProto>> GetAllItemProtos(Channel channel)
        {
            return new Lazy<IEnumerator<ItemProto>>(() => GetAllMappedItems(channel));
        }

        private IEnumerator<ItemProto> GetAllMappedItems(Channel channel)
        {
            return MapNativeItems(GetAllItems(channel));
        }

        private IEnumerator<ItemProto> MapNativeItems(IEnumerator<object> items)
        {
            // As an iterator, nothing is read or mapped until the caller calls MoveNext, and each
            // item is mapped only when it is reached.
            while (items.MoveNext())
            {
                Item item = _itemMapper.MapToExternalItem(items.Current);
                yield return _protoMapper.MapDtoToProto(item);
            }
        }
    }
}
