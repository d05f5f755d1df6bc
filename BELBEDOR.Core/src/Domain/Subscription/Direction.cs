/*
 * The two subscription directions, AUTH_TO_SUB and SUB_TO_AUTH.
 */
namespace BELBEDOR.Core.Domain.Subscription
{
	public enum Direction
	{
		AUTH_TO_SUB, SUB_TO_AUTH
	}
}
