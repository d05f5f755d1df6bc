/*
 * Handshake at the transport level: takes a TicketMessage and options and returns a TicketMessage.
 */
using System.Threading.Tasks;
using BELBEDOR.Grpc.Service;

namespace BELBEDOR.Core.Transport
{
    public interface IHandshakeTransport
    {
		Task<TicketMessage> Handshake(TicketMessage request, HandshakeOptions options);
    }
}
