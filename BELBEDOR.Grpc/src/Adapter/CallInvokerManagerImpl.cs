/*
 * Owns one gRPC channel to an endpoint and hands out call invokers over it. Create builds the
 * channel target from the endpoint's host and port and picks plaintext or TLS credentials from its
 * secure flag. DisposeAsync shuts the channel down and logs any failure instead of throwing it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Grpc.Core;
using NLog;
using BELBEDOR.Core.Types;

namespace BELBEDOR.Grpc.Adapter
{
    internal class CallInvokerManagerImpl : CallInvokerManager
    {
        private readonly Channel _channel;
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        public CallInvokerManagerImpl(Channel channel)
        {
            _channel = channel;
        }

        /// <summary>
        /// The target is host and port joined by a colon, e.g. host svc and port 8443 give
        /// svc:8443.
        /// </summary>
        public static CallInvokerManager Create(Endpoint endpoint, ICollection<string> certChain = null)
        {
            return new CallInvokerManagerImpl(
                new Channel(
                    $"{endpoint.host}:{endpoint.port}",
                    CreateCredentials(endpoint, certChain)));
        }

        /// <summary>
        /// A new invoker is created on each call, but all of them share the same channel and its
        /// lifetime.
        /// </summary>
        public CallInvoker Invoker()
        {
            return _channel.CreateCallInvoker();
        }

        public async Task DisposeAsync()
        {
            try
            {
                await _channel.ShutdownAsync();
            }
            catch (Exception e)
            {
                logger.Error(e, "during closing of gRPC transport");
            }
        }

        private static ChannelCredentials CreateCredentials(Endpoint endpoint, ICollection<string> certChain)
        {
            if (!endpoint.secure)
            {
                return ChannelCredentials.Insecure;
            }

            // With a null chain, SslCredentials gets null root certificates, which Grpc.Core
            // treats as using its default roots.
            return new SslCredentials(ConvertCertChain(certChain));
        }

        private static string ConvertCertChain(ICollection<string> certChain)
        {
            if (certChain is null)
                return null;

            // Joins the PEM strings with the platform newline into the single string
            // SslCredentials takes for root certificates.
            return string.Join(Environment.NewLine, certChain);
        }
    }
}
