// Stands in for the platform server, which is not available: the audit lake and the lifecycle
// domain services (partitions, entity sets, subscriptions, model comparison).
using System.Threading.Tasks;
using BELBEDOR.Grpc.Lake.Audit;
using BELBEDOR.Grpc.Lifecycle;
using BELBEDOR.Grpc.Lifecycle.Change;
using BELBEDOR.Grpc.Lifecycle.Model;
using BELBEDOR.Grpc.Lifecycle.Subscription;
using Google.Protobuf.WellKnownTypes;
using Grpc.Core;
using Newtonsoft.Json.Linq;

namespace PlatformStub
{
    /// <summary>Stores each audit record sent and answers it with its ordinal, code and cause.</summary>
    internal class AuditServiceImpl : AuditService.AuditServiceBase
    {
        private readonly PlatformState _state;

        public AuditServiceImpl(PlatformState state)
        {
            _state = state;
        }

        public override async Task audit(IAsyncStreamReader<AuditMessage> requestStream, IServerStreamWriter<AuditMessage> responseStream, ServerCallContext context)
        {
            while (await requestStream.MoveNext())
            {
                var m = requestStream.Current;
                var metadata = new JObject();
                foreach (var entry in m.Metadata) metadata[entry.Key] = entry.Value.Value;
                var stored = _state.AddAudit(new JObject
                {
                    ["auditId"] = m.AuditId, ["auditLevel"] = m.AuditLevel, ["trackingId"] = m.TrackingId, ["operation"] = m.Operation,
                    ["intent"] = m.Intent, ["status"] = m.Status, ["code"] = m.Code, ["cause"] = m.Cause, ["origin"] = m.Origin,
                    ["waypoint"] = m.Waypoint, ["destination"] = m.Destination, ["fullyQualifiedName"] = m.FullyQualifiedName,
                    ["channel"] = m.Channel, ["locator"] = m.Locator, ["correlationId"] = m.CorrelationId,
                    ["username"] = string.IsNullOrEmpty(m.Username) ? AuthInterceptor.User(context) : m.Username,
                    ["remarks"] = m.Remarks, ["timeStamp"] = m.TimeStamp, ["metadata"] = metadata
                });
                var reply = m.Clone();
                reply.Ordinal = (int)stored["ordinal"];
                reply.Code = (string)stored["code"];
                reply.Cause = (string)stored["cause"];
                reply.Status = (string)stored["status"];
                reply.TimeStamp = (long)stored["timeStamp"];
                await responseStream.WriteAsync(reply);
            }
        }
    }

    internal class PartitionServiceImpl : PartitionService.PartitionServiceBase
    {
        private readonly PlatformState _state;

        public PartitionServiceImpl(PlatformState state)
        {
            _state = state;
        }

        public override async Task findByName(PartitionRequestProto request, IServerStreamWriter<PartitionProto> responseStream, ServerCallContext context)
        {
            foreach (var partition in _state.PartitionsByName(request.Name)) await responseStream.WriteAsync(partition);
        }
    }

    internal class EntitySetServiceImpl : EntitySetService.EntitySetServiceBase
    {
        private readonly PlatformState _state;

        public EntitySetServiceImpl(PlatformState state)
        {
            _state = state;
        }

        public override async Task findByName(EntitySetRequestProto request, IServerStreamWriter<EntitySetProto> responseStream, ServerCallContext context)
        {
            foreach (var entitySet in _state.EntitySetsByName(request.PartitionId, request.Name)) await responseStream.WriteAsync(entitySet);
        }
    }

    internal class SubscriptionServiceImpl : SubscriptionExpressionService.SubscriptionExpressionServiceBase
    {
        private readonly PlatformState _state;

        public SubscriptionServiceImpl(PlatformState state)
        {
            _state = state;
        }

        public override Task<ExpressionProto> create(ExpressionProto request, ServerCallContext context) =>
            Task.FromResult(_state.Subscribe(request));

        public override async Task getAll(SubscriptionRequestProto request, IServerStreamWriter<ExpressionProto> responseStream, ServerCallContext context)
        {
            foreach (var expression in _state.Subscriptions(request.PartitionId, request.EntitySetId)) await responseStream.WriteAsync(expression);
        }

        public override Task<DeleteResultProto> delete(SubscriptionRequestProto request, ServerCallContext context) =>
            Task.FromResult(new DeleteResultProto { Success = _state.Unsubscribe(request) });

        public override Task<EntitySetProto> getOriginSet(SubscriptionRequestProto request, ServerCallContext context) =>
            Task.FromResult(_state.OriginSet(request));

        public override Task<EntitySetProto> getCloneSet(SubscriptionRequestProto request, ServerCallContext context) =>
            Task.FromResult(_state.CloneSet(request));
    }

    /// <summary>Compares the two sides of a subscription item by item and applies accepted comparisons.</summary>
    internal class ModelServiceImpl : ModelService.ModelServiceBase
    {
        private readonly PlatformState _state;

        public ModelServiceImpl(PlatformState state)
        {
            _state = state;
        }

        public override async Task<Empty> apply(IAsyncStreamReader<LifecycleComparisonProto> requestStream, ServerCallContext context)
        {
            while (await requestStream.MoveNext()) _state.Apply(requestStream.Current);
            return new Empty();
        }

        public override async Task generateByEntitySet(EntitySetChangeSetRequestProto request, IServerStreamWriter<LifecycleComparisonProto> responseStream, ServerCallContext context)
        {
            foreach (var comparison in _state.Compare(request.Left, request.Right)) await responseStream.WriteAsync(comparison);
        }
    }
}
