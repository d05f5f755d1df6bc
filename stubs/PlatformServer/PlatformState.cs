// Stands in for the platform server, which is not available: all of its state, in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using BELBEDOR.Grpc.Lifecycle;
using BELBEDOR.Grpc.Lifecycle.Change;
using BELBEDOR.Grpc.Lifecycle.Subscription;
using BELBEDOR.Grpc.Service;
using Grpc.Core;
using Newtonsoft.Json.Linq;

namespace PlatformStub
{
    /// <summary>
    /// Users and tokens, data sources, channels with their published items and commits, audit
    /// records, partitions, entity sets and subscriptions. Every member locks the one gate, so the
    /// REST and gRPC threads see one consistent state.
    /// </summary>
    public class PlatformState
    {
        public class ChannelRecord
        {
            public string Name, DataSource, DataSourceType, PartitionId, EntitySetId;
            public Dictionary<string, string> Params = new Dictionary<string, string>();
            /// <summary>The items of the channel's own last publish, by correlation id.</summary>
            public Dictionary<string, ExternalItemServerEnvelope> Items = new Dictionary<string, ExternalItemServerEnvelope>();
        }

        public class CommitRecord
        {
            public string CommitId, Superprint, ParentId, TrackingId, Channel, CommitDevice, CommitIntent, Committer;
            public long Timestamp;
            /// <summary>The channel's whole content at this commit, own and subscribed items.</summary>
            public SortedDictionary<string, ExternalItemServerEnvelope> Items;

            public JObject ToJson() => new JObject
            {
                ["handle"] = CommitId, ["commitId"] = CommitId, ["checksum"] = Superprint, ["superprint"] = Superprint,
                ["parentId"] = ParentId, ["timestamp"] = Timestamp, ["trackingId"] = TrackingId, ["channel"] = Channel,
                ["commitDevice"] = CommitDevice, ["commitIntent"] = CommitIntent, ["committer"] = Committer,
                ["transformFunction"] = "", ["tag"] = ""
            };
        }

        private class TokenRecord
        {
            public string User, ClientId;
            public DateTime Expires;
            public bool IsRefresh;
        }

        private class SubscriptionRecord
        {
            public ExpressionProto Expression;
            /// <summary>The origin items taken over so far; read live instead when AutoApplyDiff is on.</summary>
            public Dictionary<string, ExternalItemServerEnvelope> Applied;
        }

        private readonly object _gate = new object();
        private readonly PlatformSettings _settings;
        private readonly byte[] _signingKey = Guid.NewGuid().ToByteArray();
        private readonly Dictionary<string, TokenRecord> _tokens = new Dictionary<string, TokenRecord>();
        private readonly List<DataSourceSetting> _dataSources;
        private readonly List<ChannelRecord> _channels = new List<ChannelRecord>();
        private readonly List<CommitRecord> _commits = new List<CommitRecord>();
        private readonly List<JObject> _audits = new List<JObject>();
        private readonly List<PartitionProto> _partitions = new List<PartitionProto>();
        private readonly List<EntitySetProto> _entitySets = new List<EntitySetProto>();
        private readonly List<SubscriptionRecord> _subscriptions = new List<SubscriptionRecord>();

        public PlatformState(PlatformSettings settings)
        {
            _settings = settings ?? new PlatformSettings();
            _dataSources = new List<DataSourceSetting>(_settings.DataSources);
            foreach (var c in _settings.Channels) AddChannel(c.Name, c.DataSource, c.DataSourceType, c.Params);
        }

        public string TenantVersion => _settings.TenantVersion;

        public bool ConnectSupported => _settings.ConnectSupported;

        #region Sign-in

        /// <summary>Password grant: null when the user is not one of the configured users.</summary>
        public JObject Login(string username, string password, string clientId)
        {
            lock (_gate)
            {
                var known = _settings.Users.Any(u => u.Username == username && u.Password == password);
                return known ? IssueTokens(username, clientId) : null;
            }
        }

        /// <summary>Refresh grant: null when the refresh token is unknown or expired; the old one is spent.</summary>
        public JObject Refresh(string refreshToken, string clientId)
        {
            lock (_gate)
            {
                if (refreshToken == null || !_tokens.TryGetValue(refreshToken, out var t) || !t.IsRefresh || t.Expires < DateTime.UtcNow)
                    return null;
                _tokens.Remove(refreshToken);
                return IssueTokens(t.User, clientId ?? t.ClientId);
            }
        }

        /// <summary>The user an "Authorization: Bearer ..." value belongs to, or null.</summary>
        public string UserOf(string authorization)
        {
            const string prefix = "Bearer ";
            if (authorization == null || !authorization.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)) return null;
            lock (_gate)
            {
                return _tokens.TryGetValue(authorization.Substring(prefix.Length).Trim(), out var t)
                       && !t.IsRefresh && t.Expires > DateTime.UtcNow ? t.User : null;
            }
        }

        private JObject IssueTokens(string user, string clientId)
        {
            var access = IssueToken(user, clientId, _settings.TokenLifetimeSeconds, false);
            var refresh = IssueToken(user, clientId, _settings.RefreshTokenLifetimeSeconds, true);
            return new JObject
            {
                ["access_token"] = access, ["expires_in"] = _settings.TokenLifetimeSeconds,
                ["refresh_token"] = refresh, ["refresh_expires_in"] = _settings.RefreshTokenLifetimeSeconds,
                ["token_type"] = "Bearer", ["scope"] = "profile"
            };
        }

        /// <summary>
        /// header.claims.signature, each part Base64 without padding (the client decodes the claims
        /// with the standard alphabet), signed with HMAC-SHA256 under a key of this instance.
        /// </summary>
        private string IssueToken(string user, string clientId, int lifetime, bool isRefresh)
        {
            var now = DateTimeOffset.UtcNow;
            var header = new JObject { ["alg"] = "HS256", ["typ"] = "JWT" };
            var claims = new JObject
            {
                ["jti"] = Guid.NewGuid().ToString(), ["iat"] = now.ToUnixTimeSeconds(),
                ["exp"] = now.ToUnixTimeSeconds() + lifetime, ["sub"] = user, ["preferred_username"] = user,
                ["azp"] = clientId ?? "", ["typ"] = isRefresh ? "Refresh" : "Bearer", ["scope"] = "profile"
            };
            var unsigned = Encode(Encoding.UTF8.GetBytes(header.ToString(Newtonsoft.Json.Formatting.None))) + "." +
                           Encode(Encoding.UTF8.GetBytes(claims.ToString(Newtonsoft.Json.Formatting.None)));
            string token;
            using (var hmac = new HMACSHA256(_signingKey))
                token = unsigned + "." + Encode(hmac.ComputeHash(Encoding.ASCII.GetBytes(unsigned)));
            _tokens[token] = new TokenRecord { User = user, ClientId = clientId, Expires = now.UtcDateTime.AddSeconds(lifetime), IsRefresh = isRefresh };
            return token;
        }

        private static string Encode(byte[] bytes) => Convert.ToBase64String(bytes).TrimEnd('=');

        #endregion

        #region Data sources and channels

        public IList<DataSourceSetting> DataSources()
        {
            lock (_gate) return _dataSources.ToList();
        }

        /// <summary>
        /// Creates a channel in a partition named after its data source and an entity set named
        /// after the channel, as the channel manager does; an existing channel of that name is returned.
        /// </summary>
        public ChannelRecord AddChannel(string name, string dataSource, string dataSourceType, IDictionary<string, string> parameters)
        {
            lock (_gate)
            {
                var existing = _channels.FirstOrDefault(c => c.Name == name);
                if (existing != null) return existing;
                if (!_dataSources.Any(d => d.Name == dataSource))
                    _dataSources.Add(new DataSourceSetting { Name = dataSource, DataSourceType = dataSourceType });
                var partition = _partitions.FirstOrDefault(p => p.Name == dataSource);
                if (partition == null)
                {
                    partition = new PartitionProto { Id = NewId(), Name = dataSource, Fqn = dataSource, VariantType = VariantTypeProto.Model, DataSource = dataSource, Channel = name };
                    _partitions.Add(partition);
                }
                var entitySet = new EntitySetProto
                {
                    Id = NewId(), Name = name, Fqn = partition.Name + "." + name, Nqn = name, PartitionId = partition.Id,
                    PartitionName = partition.Name, DataSourceName = dataSource, ChannelName = name, VariantType = VariantTypeProto.Model
                };
                _entitySets.Add(entitySet);
                var channel = new ChannelRecord
                {
                    Name = name, DataSource = dataSource, DataSourceType = dataSourceType,
                    PartitionId = partition.Id, EntitySetId = entitySet.Id,
                    Params = new Dictionary<string, string>(parameters ?? new Dictionary<string, string>())
                };
                _channels.Add(channel);
                return channel;
            }
        }

        /// <summary>Channels whose name (when given), type (when given) and every given property match.</summary>
        public IList<ChannelRecord> FindChannels(string name, string dataSourceType, IDictionary<string, string> parameters)
        {
            lock (_gate)
            {
                return _channels.Where(c =>
                    (string.IsNullOrEmpty(name) || c.Name == name) &&
                    (string.IsNullOrEmpty(dataSourceType) || string.Equals(c.DataSourceType, dataSourceType, StringComparison.OrdinalIgnoreCase)) &&
                    !parameters.Except(Properties(c)).Any()).ToList();
            }
        }

        public ChannelRecord MustGetChannel(string name)
        {
            lock (_gate)
            {
                return _channels.FirstOrDefault(c => c.Name == name)
                       ?? throw new RpcException(new Status(StatusCode.NotFound, "Failed to find channel " + name));
            }
        }

        public ConnectionMessage ToConnection(ChannelRecord c)
        {
            lock (_gate)
            {
                var entitySet = _entitySets.First(e => e.Id == c.EntitySetId);
                return new ConnectionMessage
                {
                    Channel = c.Name, Status = "connected", DataSource = c.DataSource, DataSourceType = c.DataSourceType,
                    Partition = entitySet.PartitionName, EntitySet = entitySet.Name, Params = { Properties(c) }
                };
            }
        }

        /// <summary>The channel's parameters with its entity set and partition, as a connection hands them out.</summary>
        private Dictionary<string, string> Properties(ChannelRecord c)
        {
            var entitySet = _entitySets.First(e => e.Id == c.EntitySetId);
            return new Dictionary<string, string>(c.Params) { ["entity-set-name"] = entitySet.Name, ["partition-name"] = entitySet.PartitionName };
        }

        #endregion

        #region Items and commits

        /// <summary>
        /// Replaces the channel's own items with the published ones (a partial publish keeps the
        /// others) and records the resulting content as a new commit.
        /// </summary>
        public CommitRecord Publish(ChannelRecord channel, IList<ExternalItemServerEnvelope> envelopes, bool partial,
            string trackingId, string user, string device, string intent)
        {
            lock (_gate)
            {
                var items = partial ? new Dictionary<string, ExternalItemServerEnvelope>(channel.Items) : new Dictionary<string, ExternalItemServerEnvelope>();
                foreach (var e in envelopes)
                {
                    // An item sent without a correlation id is correlated by its locator: it keeps
                    // the id of the channel's item at that locator, or gets a new one.
                    if (string.IsNullOrEmpty(e.CorrelationId))
                    {
                        e.CorrelationId = channel.Items.Values.FirstOrDefault(i => i.CorrelationTree?.Locator == e.CorrelationTree.Locator)?.CorrelationId ?? NewId();
                        e.CorrelationTree.CorrelationId = e.CorrelationId;
                    }
                    items[KeyOf(e)] = e;
                }
                channel.Items = items;
                return AddCommit(channel, View(channel), trackingId, user, device, intent);
            }
        }

        /// <summary>
        /// The commit holding the channel's present content, recorded now if the content changed
        /// since. For an upgrade, subscribed items name their subscription as "old::id::name", the
        /// old name being the dotted form of the new one.
        /// </summary>
        public CommitRecord CurrentCommit(ChannelRecord channel, string trackingId, string user, bool upgrade)
        {
            lock (_gate)
            {
                var view = View(channel, upgrade);
                var superprint = Superprint(view);
                return FindCommit(channel.Name, superprint) ?? AddCommit(channel, view, trackingId, user, "platform", upgrade ? "upgrade" : "refresh");
            }
        }

        public CommitRecord FindCommit(string channel, string superprintOrId)
        {
            lock (_gate)
                return _commits.LastOrDefault(c => c.Channel == channel && (c.Superprint == superprintOrId || c.CommitId == superprintOrId));
        }

        public string LatestSuperprint(string channel)
        {
            lock (_gate) return _commits.LastOrDefault(c => c.Channel == channel)?.Superprint ?? "";
        }

        /// <summary>Commits by id or superprint and by the given fields, newest first.</summary>
        public IList<JObject> QueryCommits(string idOrSuperprint, IDictionary<string, string> filters)
        {
            lock (_gate)
            {
                return _commits.AsEnumerable().Reverse()
                    .Where(c => idOrSuperprint == null || c.CommitId == idOrSuperprint || c.Superprint == idOrSuperprint)
                    .Select(c => c.ToJson())
                    .Where(j => filters.All(f => (string)j[f.Key] == f.Value)).ToList();
            }
        }

        private CommitRecord AddCommit(ChannelRecord channel, SortedDictionary<string, ExternalItemServerEnvelope> view,
            string trackingId, string user, string device, string intent)
        {
            var commit = new CommitRecord
            {
                CommitId = NewId(), Superprint = Superprint(view), ParentId = LatestSuperprint(channel.Name),
                TrackingId = trackingId ?? "", Channel = channel.Name, CommitDevice = device ?? "", CommitIntent = intent ?? "",
                Committer = user ?? "", Timestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), Items = view
            };
            _commits.Add(commit);
            return commit;
        }

        /// <summary>The channel's own items plus those its entity set subscribes to, named by subscription.</summary>
        private SortedDictionary<string, ExternalItemServerEnvelope> View(ChannelRecord channel, bool upgrade = false)
        {
            var view = new SortedDictionary<string, ExternalItemServerEnvelope>(channel.Items, StringComparer.Ordinal);
            foreach (var s in _subscriptions.Where(s => s.Expression.Subscriber.Id == channel.EntitySetId && !s.Expression.IsArchived))
            {
                foreach (var item in s.Expression.AutoApplyDiff ? OriginItems(s) : s.Applied)
                {
                    var name = s.Expression.Name;
                    if (!view.ContainsKey(item.Key)) view[item.Key] = WithSubscriptionName(item.Value, upgrade ? $"{name.Replace('_', '.')}::{name}::{name}" : name);
                }
            }
            return view;
        }

        /// <summary>SHA-1 over every item's key, fingerprint and subscription; empty content has an empty superprint.</summary>
        private static string Superprint(SortedDictionary<string, ExternalItemServerEnvelope> view)
        {
            if (view.Count == 0) return "";
            var text = new StringBuilder();
            foreach (var item in view) text.Append(item.Key).Append('\n').Append(item.Value.Fingerprint).Append('\n').Append(SubscriptionNameOf(item.Value)).Append('\n');
            using (var sha = SHA1.Create())
                return string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(text.ToString())).Select(b => b.ToString("x2")));
        }

        public static string KeyOf(ExternalItemServerEnvelope e) => string.IsNullOrEmpty(e.CorrelationId) ? e.Fingerprint : e.CorrelationId;

        private static string SubscriptionNameOf(ExternalItemServerEnvelope e) =>
            e.ExternalItemBin?.SubscriptionName ?? e.ExternalItemBinV6?.SubscriptionName ?? "";

        private static ExternalItemServerEnvelope WithSubscriptionName(ExternalItemServerEnvelope e, string name)
        {
            var copy = e.Clone();
            if (copy.ExternalItemBin != null) copy.ExternalItemBin.SubscriptionName = name;
            if (copy.ExternalItemBinV6 != null) copy.ExternalItemBinV6.SubscriptionName = name;
            return copy;
        }

        private static string NewId() => Guid.NewGuid().ToString("N");

        #endregion

        #region Audit

        /// <summary>Stores one audit record, numbering it after the others of its tracking id.</summary>
        public JObject AddAudit(JObject audit)
        {
            lock (_gate)
            {
                var trackingId = (string)audit["trackingId"] ?? "";
                audit["ordinal"] = _audits.Count(a => (string)a["trackingId"] == trackingId) + 1;
                if (string.IsNullOrEmpty((string)audit["status"])) audit["status"] = "unknown";
                if (string.IsNullOrEmpty((string)audit["code"])) audit["code"] = "99201";
                if ((audit.Value<long?>("timeStamp") ?? 0) == 0) audit["timeStamp"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                _audits.Add(audit);
                return (JObject)audit.DeepClone();
            }
        }

        /// <summary>A level1 record of the platform's own progress on a tracked operation.</summary>
        public JObject AddPlatformAudit(string trackingId, string status, string operation, string channel, string intent, string user, string remarks)
        {
            return AddAudit(new JObject
            {
                ["auditId"] = NewId(), ["auditLevel"] = "level1", ["trackingId"] = trackingId, ["status"] = status,
                ["operation"] = operation, ["intent"] = intent ?? "", ["channel"] = channel ?? "", ["waypoint"] = "platform",
                ["origin"] = "platform", ["destination"] = "platform", ["username"] = user ?? "", ["remarks"] = remarks ?? "",
                ["fullyQualifiedName"] = "", ["locator"] = "", ["correlationId"] = "", ["cause"] = "", ["metadata"] = new JObject()
            });
        }

        /// <summary>Records whose fields equal the filters, sorted by a field, "desc" by default.</summary>
        public IList<JObject> QueryAudits(IDictionary<string, string> filters, string sortBy, string sortOrder)
        {
            lock (_gate)
            {
                var found = _audits.Where(a => filters.All(f => string.Equals(a.SelectToken(f.Key)?.ToString(), f.Value, StringComparison.OrdinalIgnoreCase)));
                if (!string.IsNullOrEmpty(sortBy))
                {
                    found = "asc".Equals(sortOrder, StringComparison.OrdinalIgnoreCase)
                        ? found.OrderBy(a => a[sortBy], JTokenComparer)
                        : found.OrderByDescending(a => a[sortBy], JTokenComparer);
                }
                return found.Select(a => (JObject)a.DeepClone()).ToList();
            }
        }

        private static readonly IComparer<JToken> JTokenComparer = Comparer<JToken>.Create((x, y) =>
            x is JValue vx && y is JValue vy ? vx.CompareTo(vy) : string.CompareOrdinal(x?.ToString(), y?.ToString()));

        #endregion

        #region Partitions, entity sets and subscriptions

        public IList<PartitionProto> PartitionsByName(string name)
        {
            lock (_gate) return _partitions.Where(p => p.Name == name).Select(p => p.Clone()).ToList();
        }

        /// <summary>The partition may be given by id or by name, as channels carry the name.</summary>
        public IList<EntitySetProto> EntitySetsByName(string partition, string name)
        {
            lock (_gate)
                return _entitySets.Where(e => (e.PartitionId == partition || e.PartitionName == partition) && e.Name == name).Select(e => e.Clone()).ToList();
        }

        /// <summary>
        /// A copy subscription of the subscriber's entity set to the origin's: it starts with the
        /// origin's present items and is kept as an entity-set subscription.
        /// </summary>
        public ExpressionProto Subscribe(ExpressionProto request)
        {
            lock (_gate)
            {
                var origin = MustGetEntitySet(request.OriginSet?.Id);
                var subscriber = MustGetEntitySet(request.Subscriber?.Id);
                var existing = _subscriptions.FirstOrDefault(s => s.Expression.Subscriber.Id == subscriber.Id && s.Expression.Name == request.Name);
                if (existing != null) return existing.Expression.Clone();
                var expression = request.Clone();
                expression.OriginSet = Reference(origin);
                expression.Subscriber = Reference(subscriber);
                expression.OriginFQNs = new FQNSet { FQN = { origin.Fqn } };
                if (expression.SubscriptionType != SubscriptionTypeProto.Lifecycle) expression.SubscriptionType = SubscriptionTypeProto.EntitySet;
                var record = new SubscriptionRecord { Expression = expression };
                record.Applied = OriginItems(record);
                _subscriptions.Add(record);
                return expression.Clone();
            }
        }

        public IList<ExpressionProto> Subscriptions(string partitionId, string entitySetId)
        {
            lock (_gate)
                return _subscriptions.Where(s => s.Expression.Subscriber.Id == entitySetId && (string.IsNullOrEmpty(partitionId) || s.Expression.Subscriber.PartitionId == partitionId))
                    .Select(s => s.Expression.Clone()).ToList();
        }

        public bool Unsubscribe(SubscriptionRequestProto request)
        {
            lock (_gate) return _subscriptions.RemoveAll(s => s.Expression.Subscriber.Id == request.EntitySetId && s.Expression.Name == request.ExpressionName) > 0;
        }

        public EntitySetProto OriginSet(SubscriptionRequestProto request)
        {
            lock (_gate) return MustGetEntitySet(MustGetSubscription(request).Expression.OriginSet.Id).Clone();
        }

        /// <summary>The set the subscription copies into: the subscriber's own entity set.</summary>
        public EntitySetProto CloneSet(SubscriptionRequestProto request)
        {
            lock (_gate) return MustGetEntitySet(MustGetSubscription(request).Expression.Subscriber.Id).Clone();
        }

        /// <summary>One comparison per item that differs between the two sides of a subscription.</summary>
        public IList<LifecycleComparisonProto> Compare(EntitySetReferenceProto left, EntitySetReferenceProto right)
        {
            lock (_gate)
            {
                var s = MustGetSubscription(left.Id, right.Id);
                var leftItems = Content(s, left.Id);
                var rightItems = Content(s, right.Id);
                var leftSet = MustGetEntitySet(left.Id);
                var rightSet = MustGetEntitySet(right.Id);
                return leftItems.Keys.Union(rightItems.Keys).OrderBy(k => k, StringComparer.Ordinal)
                    .Where(k => !leftItems.TryGetValue(k, out var l) || !rightItems.TryGetValue(k, out var r) || l.Fingerprint != r.Fingerprint)
                    .Select(k => new LifecycleComparisonProto
                    {
                        Left = Lifecycle(k, leftItems.TryGetValue(k, out var l) ? l : null, leftSet),
                        Right = Lifecycle(k, rightItems.TryGetValue(k, out var r) ? r : null, rightSet)
                    }).ToList();
            }
        }

        /// <summary>An accepted comparison makes the right side's item what the left side holds.</summary>
        public void Apply(LifecycleComparisonProto comparison)
        {
            if (comparison.UserAction != UserAction.Accept) return;
            lock (_gate)
            {
                var leftSet = MustGetEntitySet(comparison.Left.PartitionName, comparison.Left.EntitySetName);
                var rightSet = MustGetEntitySet(comparison.Right.PartitionName, comparison.Right.EntitySetName);
                var s = MustGetSubscription(leftSet.Id, rightSet.Id);
                var key = comparison.Left.Id;
                var source = Content(s, leftSet.Id);
                var target = rightSet.Id == s.Expression.OriginSet.Id
                    ? _channels.First(c => c.EntitySetId == rightSet.Id).Items
                    : s.Applied;
                if (source.TryGetValue(key, out var item)) target[key] = item;
                else target.Remove(key);
            }
        }

        private Dictionary<string, ExternalItemServerEnvelope> Content(SubscriptionRecord s, string entitySetId) =>
            entitySetId == s.Expression.OriginSet.Id ? OriginItems(s) : s.Applied;

        private Dictionary<string, ExternalItemServerEnvelope> OriginItems(SubscriptionRecord s)
        {
            var items = new Dictionary<string, ExternalItemServerEnvelope>();
            foreach (var c in _channels.Where(c => c.EntitySetId == s.Expression.OriginSet.Id))
                foreach (var item in c.Items) items[item.Key] = item.Value;
            return items;
        }

        private static LifecycleProto Lifecycle(string key, ExternalItemServerEnvelope item, EntitySetProto set)
        {
            return new LifecycleProto
            {
                Id = key, Nqn = item?.Fingerprint ?? "", PartitionName = set.PartitionName, EntitySetName = set.Name,
                VariantType = VariantTypeProto.Model, VersionStatus = item == null ? VersionStatus.Deleted : VersionStatus.Committed,
                Name = item?.ExternalItemBin?.ExternalName ?? item?.ExternalItemBinV6?.ExternalName ?? "",
                Fqn = item?.ExternalItemBin?.ObjectType ?? item?.ExternalItemBinV6?.ObjectType ?? ""
            };
        }

        private SubscriptionRecord MustGetSubscription(SubscriptionRequestProto request) =>
            _subscriptions.FirstOrDefault(s => s.Expression.Subscriber.Id == request.EntitySetId && s.Expression.Name == request.ExpressionName)
            ?? throw new RpcException(new Status(StatusCode.NotFound, "Failed to find subscription " + request.ExpressionName));

        private SubscriptionRecord MustGetSubscription(string oneSet, string otherSet) =>
            _subscriptions.FirstOrDefault(s =>
                (s.Expression.OriginSet.Id == oneSet && s.Expression.Subscriber.Id == otherSet) ||
                (s.Expression.OriginSet.Id == otherSet && s.Expression.Subscriber.Id == oneSet))
            ?? throw new RpcException(new Status(StatusCode.NotFound, "No subscription between the entity sets"));

        private EntitySetProto MustGetEntitySet(string id) =>
            _entitySets.FirstOrDefault(e => e.Id == id) ?? throw new RpcException(new Status(StatusCode.NotFound, "Failed to find entity set " + id));

        private EntitySetProto MustGetEntitySet(string partitionName, string name) =>
            _entitySets.FirstOrDefault(e => e.PartitionName == partitionName && e.Name == name)
            ?? throw new RpcException(new Status(StatusCode.NotFound, "Failed to find entity set " + name));

        private static EntitySetReferenceProto Reference(EntitySetProto e) => new EntitySetReferenceProto
        {
            PartitionId = e.PartitionId, PartitionName = e.PartitionName, Id = e.Id, Name = e.Name, VariantType = e.VariantType
        };

        #endregion
    }
}
