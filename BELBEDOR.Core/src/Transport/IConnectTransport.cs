using System.Collections.Generic;
using System.Threading.Tasks;

namespace BELBEDOR.Core.Transport
{
	/// <summary>
	/// The data source type and properties identify the external system and are checked while the
	/// channels are created.
	/// </summary>
	public interface IConnectTransport
	{
		/// <summary>
		/// Создание Channel, попутно проверяя доступность
		/// </summary>
		/// <param name="dataSourceType">Тип системы, с которой производится интеграция</param>
		/// <param name="channelName">Название канала</param>
		/// <param name="properties">Свойства системы</param>
		/// <returns>Список каналов</returns>
		Task<IList<Channel>> Connect(string dataSourceType, string channelName, IDictionary<string, string> properties);
	}
}
