/*
 * Public entry point that opens the channel for an endpoint and wraps its invoker with
 * bearer-token authentication. The interface keeps the concrete channel owner hidden. The adapter
 * offers both synchronous and asynchronous disposal of that channel.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Grpc.Core;
using Grpc.Core.Interceptors;
using BELBEDOR.Core.Auth;
using BELBEDOR.Core.Types;

namespace BELBEDOR.Grpc.Adapter
{
    public interface CallInvokerManager
    {
        CallInvoker Invoker();
        Task DisposeAsync();
    }

    public class ChannelAdapter : IDisposable
    {
        private readonly CallInvokerManager _invokerProvider;
        public ChannelAdapter(Endpoint endpoint, ICollection<string> certChain = null)
        {
            if (endpoint is null)
            {
                throw new ArgumentException(null, nameof(endpoint));
            }

            _invokerProvider = CallInvokerManagerImpl.Create(endpoint, certChain);
        }

        /// <summary>
        /// Each call builds a separate interceptor over a new invoker, so callers with different
        /// token providers can share one channel.
        /// </summary>
        public CallInvoker CreateAuthenticated(TokenProvider tokenProvider)
        {
            return _invokerProvider.Invoker()
                .Intercept(new AuthorizationHeaderInterceptor(tokenProvider));
        }

        public async Task DisposeAsync()
        {
            await _invokerProvider.DisposeAsync();
        }

        public void Dispose()
        {
            // Blocks on the async shutdown; shutdown errors are already logged and swallowed by
            // the manager's DisposeAsync, so they do not surface here.
            DisposeAsync().GetAwaiter().GetResult();
        }
    }
}
