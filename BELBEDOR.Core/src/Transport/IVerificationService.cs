/*
 * Runs verification with the given options and handler and yields a Ticket.
 */
using System.Threading.Tasks;

namespace BELBEDOR.Core.Transport
{
	public interface IVerificationService
	{
		Task<Ticket> Verify(VerifyOptions opts, IVerificationHandler handler);
	}
}
