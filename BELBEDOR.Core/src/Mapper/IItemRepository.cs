/*
 * Finds an item by runtime type and locator, and maps type names to Types.
 */
using System;
using BELBEDOR.Core.Locator;

namespace BELBEDOR.Core.Mapper
{
	public interface IItemRepository
	{
		object FindItem(Type itemType, ItemLocator itemLocator);

		Type GetClazzByType(string type);
	}
}
