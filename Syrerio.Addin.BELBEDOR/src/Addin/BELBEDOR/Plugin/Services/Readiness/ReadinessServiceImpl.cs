using System.Threading.Tasks;

using Syrerio.Addin.BELBEDOR.Plugin;

namespace Syrerio.Addin.BELBEDOR.Plugin.Services.Readiness
{
    /// <summary>
    /// The GenesysAdapter implementation of the ReadinessResponse.
    /// </summary>
    public class GENESYSReadinessResponse : global::BELBEDOR.Core.Transport.ReadyResponse
    {
        /// <summary>
        /// The ready status for the adapter.
        /// </summary>
        public global::BELBEDOR.Core.Transport.ReadyStatus Status { get; set; }

        /// <summary>
        /// Instantiates a new instance of <see cref="GENESYSReadinessResponse"/>.
        /// </summary>
        /// <param name="status">The <see cref="global::BELBEDOR.Core.Transport.ReadyStatus" /> state for the adapter.</param>
        public GENESYSReadinessResponse(global::BELBEDOR.Core.Transport.ReadyStatus status)
        {
            Status = status;
        }
    }

    /// <summary>
    /// Implements the <see cref="global::BELBEDOR.Core.Transport.IReadinessService"/> interface for GenesysAdapter.
    /// </summary>
    public class ReadinessServiceImpl : global::BELBEDOR.Core.Transport.IReadinessService
    {
        /// <summary>
        /// Always reports Ready at once, whatever the lifecycle or channel passed in; nothing is
        /// awaited.
        /// </summary>
        public Task<global::BELBEDOR.Core.Transport.ReadyResponse> CheckReadiness(global::BELBEDOR.Core.Transport.AdapterLifecycle lifecycle, global::BELBEDOR.Core.Channel channel)
        {
            // The cast picks the ReadyResponse base so Task.FromResult yields Task<ReadyResponse>
            // rather than the subclass task.
            return Task.FromResult((global::BELBEDOR.Core.Transport.ReadyResponse)new GENESYSReadinessResponse(global::BELBEDOR.Core.Transport.ReadyStatus.READY));
        }
    }
}
