using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Shape;

namespace BELBEDOR.Core.Rebase.Strategy
{
	/// <summary>
	/// Стратегия для осуществления OT-rebase локальных изменений поверх удаленных, и флаг, удалена ли сущность на удаленном репозитории
	/// </summary>
	public interface RebaseStrategy
	{
		/// <summary>
		/// Применяет стратегию разрешения конфликтов к изменённому объекту.
		/// Также при необходимости проставляет объекту признак того, что он удален
		/// </summary>
		/// <param name="remoteItem">Удаленная ревизия объекта</param>
		/// <param name="baseItem">Общий предок локальной и удаленной ревизии</param>
		/// <param name="localItem">Локальная ревизия объекта, подлежащая разрешению конфликтов</param>
		/// <returns>Объект с разрешенными конфликтами и необходимыми флагами на основе стратегии и удаленной ревизии объекта</returns>
		Item MergeModifiedItems(Item remoteItem, Item baseItem, Item localItem);

		/// <summary>
		/// Применяет стратегию разрешения конфликтов к добавленному объекту.
		/// Также при необходимости проставляет объекту признак того, что он удален
		/// </summary>
		/// <param name="remoteAdded">Удаленная ревизия объекта</param>
		/// <param name="localItem">Локальная ревизия, подлежащая разрешению конфликтов</param>
		/// <returns>Объект с разрешенными конфликтами и необходимыми флагами на основе стратегии и удаленной ревизии объекта</returns>
		Item MergeAdded(Item remoteAdded, Item localItem);

		/// <summary>
		/// Применяет стратегию разрешения конфликтов к удаленному объекту.
		/// Также при необходимости проставляет объекту признак того, что он удален
		/// </summary>
		/// <param name="remoteRemoved">Удаленная ревизия объекта</param>
		/// <param name="localItem">Локальная ревизия объекта, подлежащая разрешению конфликтов</param>
		/// <returns>Объект с разрешенными конфликтами и необходимыми флагами на основе стратегии и удаленной ревизии объекта</returns>
		Item MergeRemoved(Item remoteRemoved, Item localItem);
	}
}
