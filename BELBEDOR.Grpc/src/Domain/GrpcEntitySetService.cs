/*
 * Looks up entity sets by partition id and name through a server-streaming gRPC call and maps each
 * streamed message to a domain EntitySet. The whole call is put in a GrpcCall delegate and handed
 * to GrpcAspect.CallOrEmptyList, so the RPC only runs when that helper invokes it.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Grpc.Core;
using BELBEDOR.Core.Domain;
using BELBEDOR.Core.Domain.EntitySet;
using BELBEDOR.Core.Domain.Lifecycle;
using BELBEDOR.Grpc.Lifecycle;

namespace BELBEDOR.Grpc.Domain
{
    public class GrpcEntitySetService : IEntitySetService
    {
        private readonly CallInvoker _callInvoker;
        public GrpcEntitySetService(CallInvoker callInvoker)
        {
            _callInvoker = callInvoker;
        }

        public Task<IList<EntitySet>> FindByName(string partitionId, string name)
        {
            return GrpcAspect.CallOrEmptyList(
                new GrpcCall<Task<IList<EntitySet>>>(async () =>
                {
                    // findByName starts the stream at once; messages are then pulled one at a time
                    // below.
                    AsyncServerStreamingCall<EntitySetProto> result = CreateClient().findByName(
                        new EntitySetRequestProto
                        {
                            PartitionId = partitionId,
                            Name = name
                        }
                    );

                    List<EntitySet> entitySets = new List<EntitySet>();
                    // MoveNext returns false once the server ends the stream, so an empty stream
                    // yields an empty list; entries keep the order the server sent them in.
                    while (await result.ResponseStream.MoveNext())
                    {
                        entitySets.Add(MapEntitySetProtoToEntitySet(result.ResponseStream.Current));
                    }

                    return entitySets;
                })
            );
        }

        private EntitySet MapEntitySetProtoToEntitySet(EntitySetProto entitySetProto)
        {
            // Partition and entity set each become an Identity of id and name, and the proto
            // variant type is translated through VariantTypeMapper.
            return new EntitySet
            {
                Partition = new Identity
                {
                    Id = entitySetProto.PartitionId,
                    Name = entitySetProto.PartitionName
                },
                Identity = new Identity
                {
                    Id = entitySetProto.Id,
                    Name = entitySetProto.Name
                },
                Fqn = entitySetProto.Fqn,
                VariantType = VariantTypeMapper.FromProto(entitySetProto.VariantType)
            };
        }

        /// <summary>
        /// Builds a new generated client over the shared invoker on each call instead of keeping
        /// one in a field.
        /// </summary>
        private EntitySetService.EntitySetServiceClient CreateClient()
        {
            return new EntitySetService.EntitySetServiceClient(_callInvoker);
        }
    }
}
