/*
 * Implements IItemRefreshSupport by forwarding to an ItemMapper bound to one channel: native item
 * mapping, property mapping and locator creation pass straight through, while Delete supplies the
 * bound channel.
 */
using System;
using System.Collections.Generic;
using BELBEDOR.Core.Locator;
using BELBEDOR.Core.Mapper;
namespace BELBEDOR.Core.Transport.Internal.Refresh
{
    internal class InternalRefreshSupport : IItemRefreshSupport
    {
        private readonly ItemMapper _itemMapper;
        private readonly Channel _channel;

        public InternalRefreshSupport(ItemMapper itemMapper, Channel channel)
        {
            _itemMapper = Preconditions.CheckNotNull(itemMapper);
            _channel = Preconditions.CheckNotNull(channel);
        }

        public object MapToNativeItem(ItemEnvelope envelope, MappingOperation operation)
        {
            return _itemMapper.MapToNativeItem(envelope, operation);
        }

        public ItemLocator CreateItemLocator(object instance)
        {
            return _itemMapper.CreateItemLocator(instance);
        }

        /// <summary>
        /// Resolves the mapper's type name for the class, guarded by CheckNotNull, then builds a
        /// locator from the key map and tags it with that name.
        /// </summary>
        public ItemLocator CreateItemLocator(Type type, IDictionary<string, string> map)
        {
            string typeName = Preconditions.CheckNotNull(_itemMapper.GetTypeByClazz(type));
            return ItemLocator.FromDict(map).WithType(typeName);
        }

        /// <summary>
        /// Same type resolution, but it retags an existing locator instead of building a new one.
        /// </summary>
        public ItemLocator CreateItemLocator(Type type, ItemLocator locator)
        {
            string typeName = Preconditions.CheckNotNull(_itemMapper.GetTypeByClazz(type));
            return locator.WithType(typeName);
        }

        /// <summary>
        /// Deletes within the channel given at construction, never one chosen per call.
        /// </summary>
        public void Delete(string itemType, ItemLocator locator)
        {
            _itemMapper.Delete(_channel, itemType, locator);
        }

        public T MapProperties<T>(T instance, ItemEnvelope envelope)
        {
            return _itemMapper.MapProperties(instance, envelope);
        }
    }
}
