/*
 * Opens channels through the gateway's server-streaming connect call, turning each streamed
 * ConnectionMessage into a Channel. Connect wraps InternalConnect and maps some RPC failures to
 * results. NotFound, and Unknown whose message contains "Failed to find channel", give an empty
 * list, while Unimplemented falls back to Attach. Attach makes one unary attach request and, when
 * the reply names a channel, builds a single Channel from a locally assembled ConnectionMessage
 * using the returned channel and data-source id. Both calls use a ten-minute deadline.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Grpc.Core;
using BELBEDOR.Core;
using BELBEDOR.Core.Transport;
using Channel = BELBEDOR.Core.Channel;
using ConnectionMessage = BELBEDOR.Grpc.Service.ConnectionMessage;
using GatewayService = BELBEDOR.Grpc.Service.GatewayService;
using AttachRequestProto = BELBEDOR.Grpc.Service.AttachRequestProto;

namespace BELBEDOR.Grpc
{
    public class GrpcConnectTransport : IConnectTransport
    {
        private readonly GatewayService.GatewayServiceClient _gatewayService;

        public GrpcConnectTransport(GatewayService.GatewayServiceClient gatewayService)
        {
            _gatewayService = Preconditions.CheckNotNull(gatewayService, "Argument can't be null");
        }

        public async Task<IList<Channel>> Connect(string dataSourceType, string channelName, IDictionary<string, string> properties)
        {
            try
            {
                return await InternalConnect(dataSourceType, channelName, properties);
            }
            catch (RpcException re)
            {
                switch (re.Status.StatusCode)
                {
                    case StatusCode.NotFound:
                        return new List<Channel>();
                    case StatusCode.Unimplemented:
                        // The fallback does not pass channelName: attach takes only the
                        // data-source type and properties, and the channel comes from the reply.
                        return await Attach(dataSourceType, properties);
                    case StatusCode.Unknown:
                        // This match is on the exception message text, so it depends on the
                        // server's wording; any other Unknown error is rethrown.
                        if (re.Message.Contains("Failed to find channel"))
                        {
                            return new List<Channel>();
                        }

                        throw;
                    default:
                        throw;
                }
            }
        }

        public async Task<IList<Channel>> InternalConnect(string dataSourceType, string channelName, IDictionary<string, string> properties)
        {
            // Ten minutes covers the whole stream, not each message.
            var deadline = DateTime.UtcNow.Add(TimeSpan.FromMinutes(10));
            // Params is read-only in generated protobuf code, so the collection initializer adds
            // the entries of properties to the map rather than replacing it.
            var message = new ConnectionMessage
            {
                Channel = channelName,
                DataSourceType = dataSourceType,
                Params =
                {
                    properties
                }
            };

            var result = new List<Channel>();

            // The using disposes the call even when reading throws.
            using (var call = _gatewayService.connect(message, deadline: deadline))
            {
                var responseStream = call.ResponseStream;
                // Messages are collected until the server ends the stream; zero messages give an
                // empty list.
                while (await responseStream.MoveNext(CancellationToken.None))
                {
                    result.Add(Core.Channel.FromProto(responseStream.Current));
                }
            }
            return result;
        }

        private async Task<IList<Channel>> Attach(string dataSourceType, IDictionary<string, string> properties)
        {
            var attachRequest = new AttachRequestProto
            {
                ChannelProperties = {properties},
                DataSourceType = dataSourceType
            };
            var deadline = DateTime.UtcNow.Add(TimeSpan.FromMinutes(10));
            var attachProto = await _gatewayService.attachAsync(attachRequest, deadline: deadline);

            // An empty channel name in the reply means nothing was attached, so no Channel is
            // built.
            if (String.IsNullOrEmpty(attachProto.Channel))
            {
                return new List<Channel>();
            }

            // DataSource is set only on this path, from the attach reply; InternalConnect takes
            // its messages from the server as they are.
            var message = new ConnectionMessage
            {
                Channel = attachProto.Channel,
                DataSourceType = dataSourceType,
                DataSource = attachProto.DataSourceId,
                Params =
                {
                    properties
                }
            };
            return new List<Channel>
            {
                Core.Channel.FromProto(message)
            };
        }
    }
}
