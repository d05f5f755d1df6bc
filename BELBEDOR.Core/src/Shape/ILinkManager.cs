using System.Collections.Generic;
using BELBEDOR.Core.Locator;

namespace BELBEDOR.Core.Shape
{
	/// <summary>
	/// Интерфейс определяет связи между S и T.
	/// Source - исходный объект, target - тот, к которому по связи перейдем
	/// </summary>
	/// <typeparam name="S">Source - тип конечной точки</typeparam>
	/// <typeparam name="T">Target - тип конечнцой точки</typeparam>
	public interface ILinkManager<in S, T>
	{
		/// <summary>
		/// Возвращает список известных конечных точек для этой связи
		/// </summary>
		/// <param name="source">Source</param>
		/// <param name="relationName">Имя связи</param>
		/// <returns>Список конечных точек</returns>
		IEnumerable<Link<T>> GetLinks(S source, string relationName);

		/// <summary>
		/// Создает связь конечной точкой source и target и именем relationName 
		/// Если target не задан, то конечный объект будет создан в рамках операции creation.
		/// </summary>
		/// <param name="source">Source</param>
		/// <param name="locator">Локатор</param>
		/// <param name="target">Целевой объект</param>
		void CreateLink(S source, LinkLocator locator, T target);

		/// <summary>
		/// Удаляет связь между source и target и именем relationName
		/// </summary>
		/// <param name="source">Source</param>
		/// <param name="locator">Локатор</param>
		/// <param name="target">Целевой объект</param>
		void RemoveLink(S source, LinkLocator locator, T target);
	}
}
