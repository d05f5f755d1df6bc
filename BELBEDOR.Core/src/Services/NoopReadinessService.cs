/*
 * Readiness service whose check always completes with a null response, so checks and audits are
 * skipped.
 */
using System.Threading.Tasks;
using BELBEDOR.Core.Transport;

namespace BELBEDOR.Core.Services
{
    public class NoopReadinessService : IReadinessService
    {
        public Task<ReadyResponse> CheckReadiness(AdapterLifecycle lifecycle, Channel channel) => Task.FromResult<ReadyResponse>(null);
    }
}
