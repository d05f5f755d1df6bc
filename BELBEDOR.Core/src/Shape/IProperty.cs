using BELBEDOR.Core.Dto;

namespace BELBEDOR.Core.Shape
{
	/// <summary> 
	///  Интерфейс описывает имя атрибута, тип, значение по умолчанию, методы преобразования объекта в Value и обратно
	/// </summary>
	/// <value>Тип значения</value>
	public interface IProperty<in T>
	{
		/// <summary>
		/// Преобразует Property в Value
		/// </summary>
		/// <param name="owner">Свойство</param>
		/// <returns></returns>
		Value CreateValue(T owner);

		/// <summary> 
        /// Устанавливает Value в качестве свойства
        /// </summary>
        /// <param name="owner">root объект, в который будет установлено свойство</param>
        /// <returns></returns>
		void SetFromValue(T owner, Value value);
	}
}
