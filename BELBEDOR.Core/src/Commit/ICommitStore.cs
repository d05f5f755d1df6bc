using System.Threading.Tasks;

namespace BELBEDOR.Core.Commit
{
	/// <summary>
	/// Интерфейс механизма сохранения идентификаторов состояний каналов. Позволяет сохранять идентификаторы состояний каналов: providerChannelId и syncChannelId
	/// </summary>
	public interface ICommitStore
	{
		/// <summary>
		/// Возвращает сохранный идентификатор состояния канала
		/// </summary>
		/// <param name="channelId">Идентификатор канала</param>
		/// <returns>Идентификатор состояния канала</returns>
		Task<string> Get(string channelId);

		/// <summary>
		/// Сохраняет идентификатор состояния канала. Если идентификатор состояния канала уже сохранен, то перезаписывает его.
		/// </summary>
		/// <param name="channelId">Идентификатор канала</param>
		/// <param name="commitId">Идентификатор состояния канала</param>
		Task Save(string channelId, string commitId);

		/// <summary>
		/// Removes the stored commit id for one channel only.
		/// </summary>
		Task Delete(string channelId);

		/// <summary>
		/// Clears stored commit ids for every channel; the next Get for any channel finds nothing
		/// saved.
		/// </summary>
		Task Truncate();
	}
}
