/*
 * Creates, lists and deletes subscriptions of one entity set to another through a gRPC
 * subscription-expression service, and merges a subscription's differences through a model
 * service. Private mapping methods convert domain requests to proto messages and replies back to
 * Subscription objects. Merge fetches the origin and clone sets, lets the request pick the left
 * and right side, and pipes each generated comparison into an apply stream, marked accepted or
 * rejected. None of these calls is wrapped in GrpcAspect, so RPC exceptions reach the caller.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Grpc.Core;
using Newtonsoft.Json;
using BELBEDOR.Core.Domain.EntitySet;
using BELBEDOR.Core.Domain.Subscription;
using BELBEDOR.Grpc.Lifecycle;
using BELBEDOR.Grpc.Lifecycle.Change;
using BELBEDOR.Grpc.Lifecycle.Model;
using BELBEDOR.Grpc.Lifecycle.Subscription;
using SubscriptionClient = BELBEDOR.Grpc.Lifecycle.Subscription.SubscriptionExpressionService.SubscriptionExpressionServiceClient;
using CoreUserAction = BELBEDOR.Core.Domain.Subscription.UserAction;
using ProtoUserAction = BELBEDOR.Grpc.Lifecycle.Change.UserAction;

namespace BELBEDOR.Grpc.Domain
{
    public class GrpcSubscriptionService : ISubscriptionService
    {
        private readonly CallInvoker _callInvoker;
        public GrpcSubscriptionService(CallInvoker callInvoker)
        {
            _callInvoker = callInvoker;
        }

        public async Task<Subscription> Subscribe(SubscriptionRequest request)
        {
            // The returned Subscription is built from the server's reply rather than from the
            // request that was sent.
            ExpressionProto result = await CreateClient().createAsync(
                CreateExpressionRequest(request));

            return MapExpressionProtoToSubscription(result);
        }

        public async Task<IList<Subscription>> List(EntitySetLike entitySetLike)
        {
            AsyncServerStreamingCall<ExpressionProto> result = CreateClient().getAll(
                CreateSubscriptionRequest(entitySetLike));

            List<Subscription> subscriptions = new List<Subscription>();
            // Reads until the server closes the stream; no subscriptions gives an empty list.
            while (await result.ResponseStream.MoveNext())
            {
                subscriptions.Add(MapExpressionProtoToSubscription(result.ResponseStream.Current));
            }
            return subscriptions;
        }

        /// <summary>
        /// Only the subscriber and name of the subscription are used to address the delete; its
        /// other fields are ignored.
        /// </summary>
        public Task Unsubscribe(Subscription request)
        {
            return Unsubscribe(new SubscriptionDeleteRequest
            {
                EntitySet = request.Subscriber,
                Name = request.Name
            });
        }

        public async Task Unsubscribe(SubscriptionDeleteRequest request)
        {
            DeleteResultProto result = await CreateClient().deleteAsync(
                CreateSubscriptionDeleteRequest(request));

            // A reply with Success false becomes an exception, so the task faults both for RPC
            // errors and for a refused delete.
            if (!result.Success)
            {
                throw new System.Exception("Failed to delete subscription");
            }
        }

        public async Task Merge(MergeRequest request)
        {
            // Resolving the diff request takes two RPCs of its own, and they finish before either
            // model stream is opened.
            EntitySetChangeSetRequestProto diffRequest = await CreateDiffRequest(request);
            ModelService.ModelServiceClient modelClient = new ModelService.ModelServiceClient(_callInvoker);

            // Both calls are open at once, so each comparison read from the diff stream is written
            // straight into the apply stream without buffering the whole diff; the using blocks
            // dispose both calls on every exit, including exceptions.
            using (AsyncClientStreamingCall<LifecycleComparisonProto, Google.Protobuf.WellKnownTypes.Empty> applyStreamingCall = modelClient.apply())
            using (AsyncServerStreamingCall<LifecycleComparisonProto> diffStreamingCall = modelClient.generateByEntitySet(diffRequest))
            {
                IAsyncStreamReader<LifecycleComparisonProto> diffStream = diffStreamingCall.ResponseStream;
                while (await diffStream.MoveNext(System.Threading.CancellationToken.None))
                {
                    LifecycleComparisonProto comparison = diffStream.Current;
                    // Every comparison gets the same action: ACCEPT maps to Accept and any other
                    // value to Reject.
                    comparison.UserAction = request.Action == CoreUserAction.ACCEPT
                        ? ProtoUserAction.Accept
                        : ProtoUserAction.Reject;
                    await applyStreamingCall.RequestStream.WriteAsync(comparison);
                }
                // Completing the request stream tells the server no more comparisons follow;
                // awaiting ResponseAsync then waits for the apply call to finish and rethrows its
                // error, if any.
                await applyStreamingCall.RequestStream.CompleteAsync();
                await applyStreamingCall.ResponseAsync;
            }

        }

        /// <summary>
        /// Origin and clone are both addressed by the subscriber's partition id, entity set id and
        /// the subscription name.
        /// </summary>
        private async Task<EntitySetChangeSetRequestProto> CreateDiffRequest(MergeRequest request)
        {
            SubscriptionClient client = CreateClient();
            SubscriptionRequestProto baseRequest = new SubscriptionRequestProto
            {
                PartitionId = request.Subscriber.GetPartitionId(),
                EntitySetId = request.Subscriber.GetId(),
                ExpressionName = request.SubscriptionName
            };
            // Both RPCs run in parallel, and Task.WhenAll returns results in argument order, so
            // index 0 is always the origin and index 1 the clone, whichever finishes first.
            EntitySetProto[] sets = await Task.WhenAll(
                client.getOriginSetAsync(baseRequest).ResponseAsync,
                client.getCloneSetAsync(baseRequest).ResponseAsync);

            EntitySetProto origin = sets[0];
            EntitySetProto clone = sets[1];

            // The request decides which of origin and clone goes on each side of the comparison;
            // only their partition id and id are sent on.
            EntitySetProto left = request.PickLeft(origin, clone);
            EntitySetProto right = request.PickRight(origin, clone);

            return new EntitySetChangeSetRequestProto
            {
                Left = new EntitySetReferenceProto
                {
                    PartitionId = left.PartitionId,
                    Id = left.Id
                },
                Right = new EntitySetReferenceProto
                {
                    PartitionId = right.PartitionId,
                    Id = right.Id
                }
            };
        }

        private SubscriptionClient CreateClient()
        {
            return new SubscriptionClient(_callInvoker);
        }

        private Subscription MapExpressionProtoToSubscription(ExpressionProto expressionProto)
        {
            // OriginFQNs is cloned before its FQN list is taken, so the Subscription does not
            // share that list with the proto message.
            return new Subscription
            {
                Name = expressionProto.Name,
                OriginFQNs = expressionProto.OriginFQNs.Clone().FQN,
                Query = expressionProto.Query,
                Type = SubscriptionTypeMapper.FromProto(expressionProto.SubscriptionType),
                Origin = ConvertToEntitySetReference(expressionProto.OriginSet),
                Subscriber = ConvertToEntitySetReference(expressionProto.Subscriber),
                Archived = expressionProto.IsArchived,
                OwnedIncluded = expressionProto.OwnedIncluded,
                AutoApplyDiff = expressionProto.AutoApplyDiff
            };
        }

        private ExpressionProto CreateExpressionRequest(SubscriptionRequest request)
        {
            // New subscriptions are always sent as non-archived Copy subscriptions, with the query
            // stored as the JSON form of GenerateQuery's result.
            return new ExpressionProto
            {
                Name = GenerateName(request),
                Subscriber = ConvertToEntitySetReferenceProto(request.Subscriber),
                OriginSet = ConvertToEntitySetReferenceProto(request.Origin),
                Query = JsonConvert.SerializeObject(GenerateQuery(request)),
                AutoApplyDiff = request.AutoApplyDiff,
                OwnedIncluded = request.OwnedIncluded,
                IsArchived = false,
                SubscriptionType = SubscriptionTypeProto.Copy
            };
        }

        private SubscriptionRequestProto CreateSubscriptionRequest(EntitySetLike entitySetLike)
        {
            return new SubscriptionRequestProto
            {
                PartitionId = entitySetLike.GetPartitionId(),
                EntitySetId = entitySetLike.GetId()
            };
        }

        private EntitySetReference ConvertToEntitySetReference(EntitySetReferenceProto proto)
        {
            return new EntitySetReference
            {
                Partition = new Core.Domain.Identity { Id = proto.PartitionId, Name = proto.PartitionName },
                EntitySet = new Core.Domain.Identity { Id = proto.Id, Name = proto.Name }
            };
        }

        private EntitySetReferenceProto ConvertToEntitySetReferenceProto(EntitySetLike entitySetLike)
        {
            return new EntitySetReferenceProto
            {
                PartitionId = entitySetLike.GetPartitionId(),
                PartitionName = entitySetLike.GetPartitionName(),
                Id = entitySetLike.GetId(),
                Name = entitySetLike.GetName()
            };
        }

        /// <summary>
        /// Only the partition id and entity set id of the converted reference are used; the names
        /// it carries are dropped.
        /// </summary>
        private SubscriptionRequestProto CreateSubscriptionDeleteRequest(SubscriptionDeleteRequest request)
        {
            EntitySetReferenceProto entitySetReference = ConvertToEntitySetReferenceProto(request.EntitySet);
            return new SubscriptionRequestProto
            {
                PartitionId = entitySetReference.PartitionId,
                EntitySetId = entitySetReference.Id,
                ExpressionName = request.Name
            };
        }

        /// <summary>
        /// Example: an origin in partition sales named orders gives sales_orders_EntitySet; the
        /// subscriber does not affect the name.
        /// </summary>
        private string GenerateName(SubscriptionRequest request)
        {
            return request.Origin.GetPartitionName() + "_" + request.Origin.GetName() + "_EntitySet";
        }

        /// <summary>
        /// Query of type ENTITY_SET that points at the origin by partition id and entity-set id.
        /// </summary>
        private Query GenerateQuery(SubscriptionRequest request)
        {
            return new Query
            {
                Type = QueryType.ENTITY_SET,
                Partition = request.Origin.GetPartitionId(),
                EntitySet = request.Origin.GetId()
            };
        }
    }
}
