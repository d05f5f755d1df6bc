using System.Collections.Generic;
using System.Collections.Immutable;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Locator;
using BELBEDOR.Core.Shape.Dto;
using BELBEDOR.Core.Shape.Dynamic;

namespace BELBEDOR.Core.Shape
{
	/// <summary>
	/// Интерфейс для определения типа и взаимосвязей объекта
	/// </summary>
	public interface IShape
	{
		/// <summary>
		/// Id объекта
		/// </summary>
		ShapeId ShapeId { get; }

		/// <summary>
		/// Список связей
		/// </summary>
		ImmutableList<IRelation> Relations { get; }

		/// <summary>
		/// Создает атрибуты по объекту
		/// </summary>
		/// <param name="obj">Объект</param>
		/// <returns>Атрибуты объекта</returns>
		IDictionary<string, Value> CreateAttributes(object obj);

		/// <summary>
		/// Применяет атрибуты к объекту
		/// </summary>
		/// <param name="obj">Объект</param>
		/// <param name="attributes">Атрибуты</param>
		void ApplyAttributes(object obj, IDictionary<string, Value> attributes);

		/// <summary>
		/// Получает отношения по объекту
		/// </summary>
		/// <param name="item">Объект</param>
		/// <returns>Список отношений</returns>
		ImmutableList<IRelation> GetRelations(object item);

		/// <summary>
		/// Разрешает отношения по переданным определениям
		/// </summary>
		/// <param name="relationDefinitions">Определения отношений</param>
		/// <param name="targetResolver">Резолвер целей</param>
		/// <returns>Список отношений</returns>
		ImmutableList<IRelation> ResolveRelations(IEnumerable<RelationDefinition> relationDefinitions, TargetResolver targetResolver);
	}
}
