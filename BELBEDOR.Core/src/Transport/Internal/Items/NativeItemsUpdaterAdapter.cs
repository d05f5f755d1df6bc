/*
 * A delegate that handles envelopes during refresh and returns a function from ItemLocator to
 * string.
 */
using System;
using BELBEDOR.Core.Locator;

namespace BELBEDOR.Core.Transport.Internal.Items
{
	public delegate Func<ItemLocator, string> NativeItemsUpdaterAdapter(RefreshOptions opts, IItemRefreshSupport itemRefreshSupport, ItemEnvelopes envelopes);
}
