/*
 * Refreshes a ticket with one unary gateway call, then streams that ticket's items back through a
 * server-streaming get call. GetItemsEnvelope hands each item to the consumer as it arrives. Once
 * the stream ends, it reads the general-bin trailer as JSON and returns it as an immutable
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using BELBEDOR.Core;
using BELBEDOR.Core.Transport;
using BELBEDOR.Grpc.Service;

namespace BELBEDOR.Grpc
{
    using Google.Protobuf;
    using GatewayService = BELBEDOR.Grpc.Service.GatewayService;
    using Metadata = global::Grpc.Core.Metadata;

    public class GrpcRefreshTransport : IRefreshTransport
    {
        private readonly GatewayService.GatewayServiceClient _gatewayService;

        public string Type => "grpc";

        public GrpcRefreshTransport(GatewayService.GatewayServiceClient gatewayService)
        {
            _gatewayService = Preconditions.CheckNotNull(gatewayService, "Argument can't be null");
        }

        public async Task<TicketMessage> Refresh(RefreshRequestMessage request, RefreshOptions opts)
        {
            // Headers go out as general-bin metadata, the same encoding that handshake and publish
            // use.
            var deadline = DateTime.UtcNow.Add(opts.Timeout);
            return await _gatewayService.refreshAsync(request, Headers.ConvertHeadersToMetadata(opts.Headers), deadline: deadline);
        }

        public async Task<IDictionary<string, object>> GetItemsEnvelope(TicketMessage ticket,
            Action<ExternalItemServerEnvelope> consumer)
        {
            // No deadline is set on get, so the stream runs until the server ends it.
            using (var call = _gatewayService.get(ticket))
            {
                var streamReader = call.ResponseStream;
                while (await streamReader.MoveNext(CancellationToken.None))
                {
                    // The consumer runs on each item before the next one is read, so a slow
                    // consumer slows the stream.
                    consumer.Invoke(streamReader.Current);
                }

                // Trailers are available only after the response stream has been read to its end,
                // which is why they are read after the loop.
                var entry = call.GetTrailers().Get("general-bin");
                // A missing trailer gives an empty dictionary, and JSON text that deserializes to
                // null also yields an empty one.
                return entry != null
                    ? (JsonConvert.DeserializeObject<Dictionary<string, object>>(Encoding.UTF8.GetString(entry.ValueBytes)) ?? new Dictionary<string, object>())
                        .ToImmutableDictionary()
                    : ImmutableDictionary<string, object>.Empty;
            }
        }
    }
}
