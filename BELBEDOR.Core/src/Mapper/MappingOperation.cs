/*
 * Passed to MapToNativeItem to say whether the item is being created or updated.
 */
namespace BELBEDOR.Core.Mapper
{
	public enum MappingOperation
	{
		CREATE,
		UPDATE
	}
}
