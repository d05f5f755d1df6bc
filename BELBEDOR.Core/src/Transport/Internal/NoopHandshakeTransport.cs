using System.Threading.Tasks;
using BELBEDOR.Grpc.Service;

namespace BELBEDOR.Core.Transport.Internal
{
	/// <summary>
	/// For transports without a handshake: the request comes back as the reply, as from a server
	/// that does not know the call.
	/// </summary>
	public class NoopHandshakeTransport : IHandshakeTransport
	{
		public Task<TicketMessage> Handshake(TicketMessage request, HandshakeOptions options)
		{
			return Task.FromResult(request);
		}
	}
}
