using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Shape;

namespace BELBEDOR.Core.Rebase.Track
{
	/// <summary>
	/// Интерфейс предоставляет API для отслеживания изменений объекта, внесённых операцией partial_refresh(частичный finalize) внутри адаптера,
	/// а также для получения сохранённой ранее ревизии объекта
	/// </summary>
	public interface ILocalChangesTracker
	{
		/// <summary>
		/// Сохраняет слепок ревизии объекта после merge
		/// </summary>
		/// <param name="local">Локальная ревизия объекта до применения изменений</param>
		/// <param name="merged">Локальная ревизия объекта после применения изменений</param>
		void TrackChange(Item local, Item merged);

		/// <summary>
		/// Получает сохранённую ревизию объекта
		/// </summary>
		/// <param name="local">Локальная ревизия объекта</param>
		/// <returns>Сохранённая локальная ревизия объекта</returns>
		Item Find(Item local);
	}
}
