/*
 * Adds channel-wide listing to INativeItemRepository; it returns the obsolete
 * ICountableEnumerator.
 */
using BELBEDOR.Core.Enumerator;

namespace BELBEDOR.Core
{
	public interface ISearchableNativeItemRepository<Item> : INativeItemRepository<Item>
	{
		ICountableEnumerator FindAllBy(Channel channel);
	}
}
