/*
 * Checks whether a channel is ready for a given adapter lifecycle step.
 */
using System.Threading.Tasks;

namespace BELBEDOR.Core.Transport
{
    public interface IReadinessService
	{
		Task<ReadyResponse> CheckReadiness(AdapterLifecycle lifecycle, Channel channel);		
	}
}
