/*
 * Like INativeItemsUpdater, but takes ItemEnvelopes and returns nothing.
 */
namespace BELBEDOR.Core.Transport
{
	public interface INativeItemsUpdaterV2
	{
		void Handle(RefreshOptions opts, IItemRefreshSupport itemRefreshSupport, ItemEnvelopes envelopes);
	}
}
