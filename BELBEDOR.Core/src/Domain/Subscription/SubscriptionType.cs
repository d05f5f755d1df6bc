/*
 * Separates subscriptions into two kinds, LIFECYCLE and ENTITY_SET.
 */
namespace BELBEDOR.Core.Domain.Subscription
{
	public enum SubscriptionType
	{
		LIFECYCLE, ENTITY_SET
	}
}
