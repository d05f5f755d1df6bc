using System.Collections.Generic;
using System.Threading.Tasks;

namespace BELBEDOR.Core.Transport
{
	/// <summary>
	/// Connects to channels of the external system and keeps the one that becomes current.
	/// </summary>
	public abstract class ConnectService
	{
		/// <summary>
		/// Looks up the channels of the given name for the system properties.
		/// </summary>
		public abstract Task<IList<Channel>> Connect(string channelName, IDictionary<string, string> properties);

		/// <summary>
		/// Without a channel name the properties alone select the channels.
		/// </summary>
		public Task<IList<Channel>> Connect(IDictionary<string, string> properties)
		{
			return Connect("", properties);
		}

		/// <summary>
		/// Makes the given channel the current one.
		/// </summary>
		public abstract void Connect(Channel channel);

		public abstract string GetAttachUiLink(IDictionary<string, string> properties);
	}
}
