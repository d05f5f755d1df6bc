/*
 * Item change actions; NOOP is first, so it is the enum's default value.
 */
namespace BELBEDOR.Core.Dto
{
	public enum Action
	{
		NOOP, ADD, UPDATE, REMOVE, CLEAR
	}
}
