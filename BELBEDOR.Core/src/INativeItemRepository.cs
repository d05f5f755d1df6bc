using BELBEDOR.Core.Locator;
using BELBEDOR.Core.Shape.Dto;

namespace BELBEDOR.Core
{
	/// <summary>
	/// Generic repository for native items of type T, addressed by item locators.
	/// </summary>
	public interface INativeItemRepository<T>
	{
		/// <summary>
		/// Найти объект по локатору
		/// </summary>
		/// <param name="locator">Локатор</param>
		/// <returns>Объект</returns>
		T Find(ItemLocator locator);

		/// <summary>
		/// Builds an unsaved instance; Create is what persists it.
		/// </summary>
		T CreateEmptyInstance(Correlation correlation, ShapesByName shapesByName);

		/// <summary>
		/// Создать и сохранить в репозитории объект, созданный согласно правилам 
		/// </summary>
		/// <param name="correlation">Correlation</param>
		/// <param name="shapesByName">Shapes</param>
		/// <param name="item">Объект</param>
		/// <returns>Созданный объект</returns>
		T Create(Correlation correlation, ShapesByName shapesByName, T item);

		/// <summary>
		/// Persists changes to an existing item and returns the saved instance.
		/// </summary>
		T Save(Correlation correlation, ShapesByName shapesByName, T item);

		void Delete(ItemLocator locator);
	}
}
