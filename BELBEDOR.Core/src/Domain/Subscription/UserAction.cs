/*
 * The two answers a user can give, ACCEPT or REJECT.
 */
namespace BELBEDOR.Core.Domain.Subscription
{
	public enum UserAction
	{
		ACCEPT, REJECT
	}
}
