/*
 * Four subscription query kinds: BASIC, ENTITY_SET, PARTITION and ORIGIN.
 */
namespace BELBEDOR.Core.Domain.Subscription
{
	public enum QueryType
	{
		BASIC, ENTITY_SET, PARTITION, ORIGIN
	}
}
