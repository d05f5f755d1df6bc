/*
 * Runs the gateway handshake by sending one TicketMessage over the duplex handshake call, with the
 * option headers attached as metadata, and returning the single ticket the server sends back.
 * NotFound and Unimplemented responses are not treated as failures: the caller gets its own
 * request back. The wait for the reply is bounded twice by options.Timeout, once as the gRPC
 * deadline and once by a local race against a delay. Headers serializes a header dictionary to
 * JSON under the binary general-bin metadata key, and the publish and refresh transports use it as
 * well.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using BELBEDOR.Core;
using BELBEDOR.Core.Transport;
using BELBEDOR.Grpc.Service;

namespace BELBEDOR.Grpc
{
    
    using global::Grpc.Core;
    using GatewayService = BELBEDOR.Grpc.Service.GatewayService;
    using Metadata = global::Grpc.Core.Metadata;

    public class GrpcHandshakeTransport : IHandshakeTransport
    {
        private readonly GatewayService.GatewayServiceClient _gatewayService;

        public string Type => "grpc";

        public GrpcHandshakeTransport(GatewayService.GatewayServiceClient gatewayService)
        {
            _gatewayService = Preconditions.CheckNotNull(gatewayService, "Argument can't be null");
        }

        public async Task<TicketMessage> Handshake(TicketMessage request, HandshakeOptions options)
        {
            try
            {
                return await InternalHandshake(request, options);
            }
            catch (RpcException re) when (re.Status.StatusCode.Equals(StatusCode.NotFound) ||
                                          re.Status.StatusCode.Equals(StatusCode.Unimplemented))
            {
                // The caller gets the request ticket back unchanged.
                return request;
            }
        }

        private async Task<TicketMessage> InternalHandshake(TicketMessage request, HandshakeOptions options)
        {
            // The same timeout sets the server deadline here and the local wait below.
            var deadline = DateTime.UtcNow.Add(options.Timeout);
            var metadata = ConvertHeadersToMetadata(options.Headers);
            var streamingCall = _gatewayService.handshake(
                metadata,
                deadline: deadline
            );
            await streamingCall.RequestStream.WriteAsync(request);
            await streamingCall.RequestStream.CompleteAsync();

            // The read runs on its own task so it can race a timer; the finally disposes the call
            // however the read ends.
            var aux = Task.Run(async () =>
            {
                try
                {
                    if (!await streamingCall.ResponseStream.MoveNext())
                    {
                        throw new Exception("grpc call did not return anything");
                    }
                    return streamingCall.ResponseStream.Current;
                }
                finally
                {
                    streamingCall.Dispose();
                }
            });

            // On timeout the read task keeps going and disposes the call when it finishes.
            // TimeoutException is not an RpcException, so Handshake does not catch it.
            if (await Task.WhenAny(aux, Task.Delay(options.Timeout)) != aux)
            {
                throw new TimeoutException("Timeout waiting for result");
            }
            return await aux;
        }

        private static Metadata ConvertHeadersToMetadata(IDictionary<string, object> headers)
        {
            // In gRPC, metadata keys ending in -bin carry binary values, so the JSON is UTF-8
            // encoded to bytes rather than sent as a string.
            return new Metadata
            {
                { "general-bin", System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(headers)) }
            };
        }
    }
    
    public static class Headers
    {
        /// <summary>
        /// This produces the same encoding as the private method in the handshake transport;
        /// publish and refresh build their headers through here.
        /// </summary>
        public static global::Grpc.Core.Metadata ConvertHeadersToMetadata(IDictionary<string, object> headers)
        {
            return new global::Grpc.Core.Metadata
                {
                    { "general-bin", Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(headers)) }
                };
        }

    }

  
}
