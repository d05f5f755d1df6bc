/*
 * Binds an item mapper to the native items updater adapter. On each refresh the adapter receives
 * the options, a support object for the refresh channel and the envelope store, and returns the
 * locator-to-string function it produces.
 */
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Locator;
using BELBEDOR.Core.Mapper;
using BELBEDOR.Core.Transport.Internal.Items;
using BELBEDOR.Core.Transport.Internal.Refresh.Store;
using System;

namespace BELBEDOR.Core.Transport.Internal.Refresh
{
    /// Wrapper class around the native items updater callback. It yields a function from
    /// ItemLocator to string.
    class NativeItemsUpdaterWrapper
    {
        private readonly ItemMapper _itemMapper;
        private readonly NativeItemsUpdaterAdapter _nativeItemsUpdater;

        public NativeItemsUpdaterWrapper(ItemMapper itemMapper, NativeItemsUpdaterAdapter nativeItemsUpdater)
        {
            _itemMapper = Preconditions.CheckNotNull(itemMapper);
            _nativeItemsUpdater = Preconditions.CheckNotNull(nativeItemsUpdater);
        }

        public Func<ItemLocator, string> Handle(RefreshOptions opts, ItemEnvelopeStore itemEnvelopes)
        {
            // A new InternalRefreshSupport is built on every call, from the channel held in opts.
            return _nativeItemsUpdater.Invoke(
                opts, new InternalRefreshSupport(_itemMapper, opts.Channel), itemEnvelopes);
        }
    }
}
