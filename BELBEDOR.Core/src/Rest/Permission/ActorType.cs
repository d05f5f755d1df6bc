/*
 * The kinds of permission actor: GROUP, ROLE or USER.
 */
namespace BELBEDOR.Core.Rest.Permission
{
	public enum ActorType
	{
		GROUP,
		ROLE,
		USER
	}
}
