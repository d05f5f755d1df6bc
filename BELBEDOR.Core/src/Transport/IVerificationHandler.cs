/*
 * Handles a set of envelopes to verify, given a reporter to send results through.
 */
using System.Threading.Tasks;

namespace BELBEDOR.Core.Transport
{

	public interface IVerificationHandler
	{
		Task Handle(IVerificationReporter reporter, IItemEnvelopesToVerify envelopes);
	}
}
