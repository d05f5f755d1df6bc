/*
 * Resolves an IItemDefinition from its type name string.
 */
namespace BELBEDOR.Core.Mapper
{
	public interface IItemDefinitionRepository
	{
		IItemDefinition GetItemDefinitionByTypeName(string type);
	}
}
