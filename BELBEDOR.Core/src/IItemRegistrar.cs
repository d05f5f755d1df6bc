using BELBEDOR.Core.Shape;

namespace BELBEDOR.Core
{
	/// <summary>
	/// Registration methods return the registrar itself so calls can be chained.
	/// </summary>
	public interface IItemRegistrar
	{
		/// <summary>
		/// Регистрирует описание конкретного типа объекта
		/// </summary>
		/// <param name="itemDefinition">описание типа объекта</param>
		/// <returns>сам себя, чтобы можно было строить цепочку вызовов</returns>
		IItemRegistrar Register(IItemDefinition itemDefinition);

		/// <summary>
		/// Регистрирует описание конкретного типа объекта с определенным названием(в случае, если у объекта нет Dto2Item)
		/// </summary>
		/// <param name="type">вящестная часть имя3 объекта, которое избавляет от необходимости делать явную связь между классом объекта и Dto2Item</param>
		/// <param name="itemDefinition">описание типа объекта</param>
		/// <returns>сам себя, чтобы можно было строить цепочку вызовов</returns>
		IItemRegistrar Register(string type, IItemDefinition itemDefinition);

		/// <summary>
		/// Регистрирует pluggable-ресолвер для определения типа объекта(Clazz) на основании его Shape
		/// </summary>
		/// <param name="resolver">сам обработчик</param>
		/// <returns>сам себя, чтобы можно было строить цепочку вызовов</returns>
		IItemRegistrar AddResolver(Resolver resolver);
	}
}
