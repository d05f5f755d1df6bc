// Stands in for the platform server, which is not available: the gateway's gRPC calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using BELBEDOR.Grpc.Service;
using Grpc.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PlatformStub
{
    /// <summary>
    /// Publish stores the streamed items as the channel's new commit; refresh and get hand the
    /// channel's present content back; handshake opens a tracked operation; connect and attach
    /// find or create channels.
    /// </summary>
    internal class GatewayServiceImpl : GatewayService.GatewayServiceBase
    {
        private readonly PlatformState _state;

        public GatewayServiceImpl(PlatformState state)
        {
            _state = state;
        }

        public override async Task<TicketMessage> publish(IAsyncStreamReader<ExternalItemClientEnvelope> requestStream, ServerCallContext context)
        {
            var headers = GeneralHeaders(context);
            var channel = _state.MustGetChannel(Header(headers, "channel"));
            var trackingId = Header(headers, "tracking-id") ?? NewTrackingId();
            var intent = Header(headers, "intent") ?? "full-publish";
            var user = AuthInterceptor.User(context);

            var envelopes = new List<ExternalItemServerEnvelope>();
            while (await requestStream.MoveNext())
            {
                envelopes.Add(ToServerEnvelope(requestStream.Current));
            }
            _state.AddPlatformAudit(trackingId, "received", "publish", channel.Name, intent, user, envelopes.Count + " items received");

            var commit = _state.Publish(channel, envelopes, intent == "partial-publish", trackingId, user, Header(headers, "from"), intent);
            _state.AddPlatformAudit(trackingId, "committed", "publish", channel.Name, intent, user, "commit " + commit.Superprint);

            return new TicketMessage
            {
                TrackingId = trackingId, Status = "committed", Channel = channel.Name, CommitId = commit.Superprint,
                Waypoint = "gateway", Subject = "publish", Intent = intent, Remarks = envelopes.Count + " items committed",
                Info =
                {
                    { "status-code", "99201" }, { "channel", channel.Name }, { "superprint", commit.Superprint },
                    { "commit-handle", commit.CommitId }, { "parent", commit.ParentId }
                }
            };
        }

        /// <summary>
        /// "empty" when the channel holds nothing, "current" when the client already has the
        /// present commit (unless it verifies), otherwise "buffered" with the commit to get and
        /// the client's base.
        /// </summary>
        public override Task<TicketMessage> refresh(RefreshRequestMessage request, ServerCallContext context)
        {
            var channel = _state.MustGetChannel(request.Channel);
            var user = AuthInterceptor.User(context);
            var headers = GeneralHeaders(context);
            var trackingId = string.IsNullOrEmpty(request.TrackingId) ? Header(headers, "tracking-id") ?? NewTrackingId() : request.TrackingId;
            var intent = Header(headers, "intent") ?? "full-refresh";
            var commit = _state.CurrentCommit(channel, trackingId, user, intent == "upgrade");

            var status = commit.Items.Count == 0 ? "empty" : commit.Superprint == request.CommitId && intent != "verify" ? "current" : "buffered";
            _state.AddPlatformAudit(trackingId, status, "refresh", channel.Name, intent, user, commit.Items.Count + " items");
            return Task.FromResult(new TicketMessage
            {
                TrackingId = trackingId, Status = status, Channel = channel.Name, CommitId = commit.Superprint,
                Waypoint = "gateway", Subject = "refresh", Intent = intent,
                Info = { { "status-code", "99201" }, { "channel", channel.Name }, { "superprint", commit.Superprint }, { "base", request.CommitId ?? "" } }
            });
        }

        /// <summary>
        /// Streams every item of the ticket's commit, then an archived entry for each item of the
        /// client's base commit that is gone; the trailer names the commit.
        /// </summary>
        public override async Task get(TicketMessage request, IServerStreamWriter<ExternalItemServerEnvelope> responseStream, ServerCallContext context)
        {
            var channel = _state.MustGetChannel(string.IsNullOrEmpty(request.Channel) ? Get(request.Info, "channel") : request.Channel);
            var commit = _state.FindCommit(channel.Name, request.CommitId)
                         ?? throw new RpcException(new Status(StatusCode.NotFound, "Failed to find commit " + request.CommitId));
            foreach (var item in commit.Items.Values)
            {
                await responseStream.WriteAsync(item);
            }

            var baseCommit = request.Info.TryGetValue("base", out var baseId) && !string.IsNullOrEmpty(baseId) ? _state.FindCommit(channel.Name, baseId) : null;
            var removed = baseCommit?.Items.Where(i => !commit.Items.ContainsKey(i.Key)).ToList() ?? new List<KeyValuePair<string, ExternalItemServerEnvelope>>();
            foreach (var item in removed)
            {
                var tree = item.Value.CorrelationTree.Clone();
                tree.Status = "archived";
                await responseStream.WriteAsync(new ExternalItemServerEnvelope { CorrelationId = item.Value.CorrelationId, Fingerprint = item.Value.Fingerprint, CorrelationTree = tree });
            }

            var trailer = new JObject
            {
                ["commit-id"] = commit.Superprint, ["channel"] = channel.Name, ["tracking-id"] = request.TrackingId,
                ["items-count"] = commit.Items.Count, ["archived-count"] = removed.Count
            };
            context.ResponseTrailers.Add("general-bin", Encoding.UTF8.GetBytes(trailer.ToString(Formatting.None)));
        }

        /// <summary>
        /// Answers each ticket with an initiated one under the same or a new tracking id, carrying
        /// the channel's latest commit, and audits it so the client's audit look-up finds it.
        /// </summary>
        public override async Task handshake(IAsyncStreamReader<TicketMessage> requestStream, IServerStreamWriter<TicketMessage> responseStream, ServerCallContext context)
        {
            var user = AuthInterceptor.User(context);
            var headers = GeneralHeaders(context);
            while (await requestStream.MoveNext())
            {
                var ticket = requestStream.Current;
                var channel = _state.MustGetChannel(string.IsNullOrEmpty(ticket.Channel) ? Header(headers, "channel") : ticket.Channel);
                var trackingId = string.IsNullOrEmpty(ticket.TrackingId) ? NewTrackingId() : ticket.TrackingId;
                var subject = string.IsNullOrEmpty(ticket.Subject) ? Header(headers, "subject") ?? "" : ticket.Subject;
                var intent = Header(headers, "intent") ?? "handshake";
                var baseCommit = string.IsNullOrEmpty(ticket.CommitId) ? null : _state.FindCommit(channel.Name, ticket.CommitId);
                // A base commit the channel never had is rejected: the client must start over. A
                // publish on a commit that is no longer the head would drop what came since: the
                // client must synchronize first.
                (string remarks, string code, string[] hints) refusal = !string.IsNullOrEmpty(ticket.CommitId) && baseCommit == null
                    ? ("unknown commit ", "99404", new[] { "do-reset-refresh", "do-reset-sync" })
                    : subject == "publish" && baseCommit != null && baseCommit.Superprint != _state.LatestSuperprint(channel.Name)
                        ? ("stale commit ", "99409", new[] { "do-full-sync" })
                        : default;
                if (refusal.remarks != null)
                {
                    _state.AddPlatformAudit(trackingId, "rejected", subject, channel.Name, intent, user, refusal.remarks + ticket.CommitId);
                    var rejected = new TicketMessage
                    {
                        TrackingId = trackingId, Status = "rejected", Channel = channel.Name, CommitId = ticket.CommitId,
                        Waypoint = "gateway", Subject = subject, Intent = intent, Remarks = refusal.remarks + ticket.CommitId,
                        Info = { { "status-code", refusal.code }, { "channel", channel.Name } }
                    };
                    foreach (var hint in refusal.hints) rejected.Hints[hint] = "true";
                    await responseStream.WriteAsync(rejected);
                    continue;
                }
                _state.AddPlatformAudit(trackingId, "initiated", subject, channel.Name, intent, user, "handshake");
                await responseStream.WriteAsync(new TicketMessage
                {
                    TrackingId = trackingId, Status = "initiated", Channel = channel.Name, CommitId = _state.LatestSuperprint(channel.Name),
                    Waypoint = "gateway", Subject = subject, Intent = intent, Hints = { ticket.Hints },
                    Info = { { "status-code", "99202" }, { "channel", channel.Name } }
                });
            }
        }

        public override async Task connect(ConnectionMessage request, IServerStreamWriter<ConnectionMessage> responseStream, ServerCallContext context)
        {
            if (!_state.ConnectSupported)
            {
                throw new RpcException(new Status(StatusCode.Unimplemented, "connect is not served by this gateway"));
            }
            var found = _state.FindChannels(request.Channel, request.DataSourceType, request.Params);
            if (found.Count == 0)
            {
                throw new RpcException(new Status(StatusCode.NotFound, "Failed to find channel"));
            }
            foreach (var channel in found)
            {
                await responseStream.WriteAsync(_state.ToConnection(channel));
            }
        }

        /// <summary>
        /// Returns the channel matching the properties, or creates one: named by the "channel"
        /// property or after the data source type, in the data source named by the "datasource"
        /// property or the first one of that type.
        /// </summary>
        public override Task<AttachProto> attach(AttachRequestProto request, ServerCallContext context)
        {
            var props = request.ChannelProperties;
            var channel = _state.FindChannels(Get(props, "channel"), request.DataSourceType, props).FirstOrDefault();
            if (channel == null)
            {
                var dataSource = Get(props, "datasource")
                                 ?? _state.DataSources().FirstOrDefault(d => string.Equals(d.DataSourceType, request.DataSourceType, StringComparison.OrdinalIgnoreCase))?.Name
                                 ?? request.DataSourceType;
                var name = Get(props, "channel") ?? request.DataSourceType + "-" + Guid.NewGuid().ToString("N").Substring(0, 8);
                channel = _state.AddChannel(name, dataSource, request.DataSourceType, props);
            }
            return Task.FromResult(new AttachProto
            {
                Channel = channel.Name, DataSourceId = channel.DataSource, DataSourceType = channel.DataSourceType,
                ChannelProperties = { channel.Params }
            });
        }

        private static ExternalItemServerEnvelope ToServerEnvelope(ExternalItemClientEnvelope e)
        {
            var locator = e.ExternalItemBin?.ExternalLocator ?? e.ExternalItemBinV6?.ExternalLocator;
            var envelope = new ExternalItemServerEnvelope
            {
                Fingerprint = e.Fingerprint, CorrelationId = e.CorrelationId,
                CorrelationTree = new CorrelationTreeMessage
                {
                    CorrelationId = e.CorrelationId, Type = "model", Status = "active",
                    QualifiedName = e.ExternalItemBin?.ObjectType ?? e.ExternalItemBinV6?.ObjectType ?? "",
                    Locator = locator == null ? "" : string.Join(";", locator.OrderBy(l => l.Key, StringComparer.Ordinal).Select(l => l.Key + "=" + l.Value))
                }
            };
            if (locator != null) envelope.CorrelationTree.LocatorMap.Add(locator);
            switch (e.ExternalItemCase)
            {
                case ExternalItemClientEnvelope.ExternalItemOneofCase.ExternalItemBin: envelope.ExternalItemBin = e.ExternalItemBin; break;
                case ExternalItemClientEnvelope.ExternalItemOneofCase.ExternalItemBinV6: envelope.ExternalItemBinV6 = e.ExternalItemBinV6; break;
                case ExternalItemClientEnvelope.ExternalItemOneofCase.ExternalItemText: envelope.ExternalItemText = e.ExternalItemText; break;
            }
            return envelope;
        }

        /// <summary>The client's "general-bin" header: a JSON object of its request headers.</summary>
        private static JObject GeneralHeaders(ServerCallContext context)
        {
            var entry = context.RequestHeaders.FirstOrDefault(h => h.Key == "general-bin");
            return entry == null ? new JObject() : JObject.Parse(Encoding.UTF8.GetString(entry.ValueBytes));
        }

        private static string Header(JObject headers, string key)
        {
            var value = headers[key];
            return value == null || value.Type == JTokenType.Null || value.ToString() == "" ? null : value.ToString();
        }

        private static string Get(IDictionary<string, string> map, string key) => map.TryGetValue(key, out var v) && v != "" ? v : null;

        private static string NewTrackingId() => Guid.NewGuid().ToString();
    }
}
