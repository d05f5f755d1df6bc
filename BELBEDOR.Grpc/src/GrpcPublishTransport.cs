/*
 * Publishes items to the gateway over its client-streaming publish call. Start opens the call with
 * the option headers and deadline and returns a streamer. The caller writes envelopes through
 * OnNext, then GetResponse closes the request stream and waits for the single TicketMessage reply.
 * The streamer owns the call and disposes it once the response wait ends or when Dispose is
 * called.
 */
using System;
using System.Threading.Tasks;
using BELBEDOR.Core;
using BELBEDOR.Core.Transport;
using BELBEDOR.Grpc.Service;

namespace BELBEDOR.Grpc
{
    using global::Grpc.Core;
    using GatewayService = Service.GatewayService;

    public class GrpcPublishTransport : IPublishTransport
    {
        private readonly GatewayService.GatewayServiceClient _gatewayService;

        public string Type => "grpc";


        public GrpcPublishTransport(GatewayService.GatewayServiceClient gatewayService)
        {
            _gatewayService = Preconditions.CheckNotNull(gatewayService, "Argument can't be null");
        }

        public IPublishTransport.IStreamer Start(PublishOptions opts)
        {
            // The deadline is fixed when the stream opens, so opts.Timeout covers all writes and
            // the final response together.
            var deadline = DateTime.UtcNow.Add(opts.Timeout);
            return new GrpcStreamer(_gatewayService.publish(Headers.ConvertHeadersToMetadata(opts.Headers), deadline: deadline));
        }

        private class GrpcStreamer : IPublishTransport.IStreamer, IDisposable
        {
            private readonly AsyncClientStreamingCall<ExternalItemClientEnvelope, TicketMessage> _itemsStream;

            public GrpcStreamer(AsyncClientStreamingCall<ExternalItemClientEnvelope, TicketMessage> itemsStream)
            {
                _itemsStream = itemsStream;
            }

            /// <summary>
            /// Awaiting each write keeps at most one write in flight, which a gRPC request stream
            /// requires.
            /// </summary>
            public async Task OnNext(ExternalItemClientEnvelope envelope)
            {
                await _itemsStream.RequestStream.WriteAsync(envelope);
            }

            public async Task<TicketMessage> GetResponse(TimeSpan timeout)
            {
                // Completing the request stream tells the server no more items are coming, which
                // lets it send its reply.
                var aux = Task.Run(async () =>
                {
                    try
                    {
                        await _itemsStream.RequestStream.CompleteAsync();
                        return await _itemsStream.ResponseAsync;
                    }
                    finally
                    {
                        _itemsStream.Dispose();
                    }
                });

                // This timeout is a local wait on top of the deadline set in Start. On expiry, the
                // task still disposes the call when it ends.
                if (await Task.WhenAny(aux, Task.Delay(timeout)) != aux)
                {
                    throw new TimeoutException("Timeout waiting for result");
                }
                return await aux;
            }

            /// <summary>
            /// This lets a caller release the stream without asking for a response; GetResponse may
            /// already have disposed it.
            /// </summary>
            public void Dispose()
            {
                _itemsStream.Dispose();
            }
        }
    }
}
