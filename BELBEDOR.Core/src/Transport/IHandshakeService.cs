/*
 * Performs a handshake with the given options and yields a Ticket.
 */
using System.Threading.Tasks;

namespace BELBEDOR.Core.Transport
{
	public interface IHandshakeService
	{
		Task<Ticket> Handshake(HandshakeOptions options);
	}
}
