/*
 * Permission scopes READ, WRITE and MANAGE, declared in that order.
 */
namespace BELBEDOR.Core.Rest.Permission
{
	public enum Scope
	{
		READ,
		WRITE,
		MANAGE
	}
}
