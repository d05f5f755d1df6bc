using System;
using System.Collections.Generic;
using BELBEDOR.Core.Locator;

namespace BELBEDOR.Core.Shape
{
	/// <summary> 
	/// Интерфейс описывает связь между объектами
	/// </summary>
	public interface IRelation
	{
		/// <summary> 
         /// Имя связи
		/// </summary>
		/// <value> </value>
		string Name { get; }

		/// <summary> 
         /// Метод описывает цель связи
		/// </summary>
		/// <value>Тип целевого объекта</value>
		Type TargetType { get; }

		/// <summary>
		///  метод предоставляет список существующих связей конечных точек
		/// </summary>
		/// <param name="nativeItem">nativeItem</param>
		/// <returns></returns>
		IEnumerable<Link<object>> GetLinks(object nativeItem);

		/// <summary>
		/// Удаляет связь
		/// </summary>
		/// <param name="source">source</param>
		/// <param name="linkLocator">linkLocator</param>
		/// <param name="target">target</param>
		void RemoveLink(object source, LinkLocator linkLocator, object target);

		/// <summary>
		/// Создает связь
		/// </summary>
		/// <param name="source">source</param>
		/// <param name="linkLocator">linkLocator</param>
		/// <param name="target">target</param>
		void CreateLink(object source, LinkLocator linkLocator, object target);
	}

	/// <summary>
	/// A relation owned by items of type S.
	/// </summary>
	public interface IRelation<S> : IRelation
	{
	}
}
