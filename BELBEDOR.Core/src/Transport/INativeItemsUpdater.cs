/*
 * Handles a list of envelopes during refresh using the support helpers and returns an immutable
 * map from ItemLocator to string.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using BELBEDOR.Core.Locator;
using BELBEDOR.Core.Mapper;

namespace BELBEDOR.Core.Transport
{

	public interface INativeItemsUpdater
	{
		ImmutableDictionary<ItemLocator, string> Handle(RefreshOptions opts, IItemRefreshSupport itemRefreshSupport, IList<ItemEnvelope> items);
	}
}
