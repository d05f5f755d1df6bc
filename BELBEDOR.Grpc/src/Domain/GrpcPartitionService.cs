/*
 * Looks up partitions by name through a server-streaming gRPC call and maps each streamed message
 * to a domain Partition. The RPC body is put in a GrpcCall delegate and handed to
 * GrpcAspect.CallOrEmptyList, so it only runs when that helper invokes it.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Grpc.Core;
using BELBEDOR.Core.Domain;
using BELBEDOR.Core.Domain.Lifecycle;
using BELBEDOR.Core.Domain.Partition;
using BELBEDOR.Grpc.Lifecycle;
using Domain_Partition = BELBEDOR.Core.Domain.Partition.Partition;

namespace BELBEDOR.Grpc.Domain
{
    public class GrpcPartitionService : IPartitionService
    {
        private readonly CallInvoker _callInvoker;
        public GrpcPartitionService(CallInvoker callInvoker)
        {
            _callInvoker = callInvoker;
        }

        public Task<IList<Domain_Partition>> FindByName(string name)
        {
            return GrpcAspect.CallOrEmptyList(
                new GrpcCall<Task<IList<Domain_Partition>>>(async () =>
                {
                    // The request carries only the name; findByName starts the stream, and
                    // messages are read one at a time below.
                    AsyncServerStreamingCall<PartitionProto> result = CreateClient().findByName(
                        new PartitionRequestProto
                        {
                            Name = name
                        });

                    List<Domain_Partition> partitions = new List<Domain_Partition>();
                    // Reading stops when MoveNext returns false at the end of the stream, so an
                    // empty stream gives an empty list in server order.
                    while (await result.ResponseStream.MoveNext())
                    {
                        partitions.Add(MapPartitionProtoToPartition(result.ResponseStream.Current));
                    }

                    return partitions;
                })
            );
        }

        private Domain_Partition MapPartitionProtoToPartition(PartitionProto partitionProto)
        {
            // Id and name form the Identity; the proto variant type is translated through
            // VariantTypeMapper.
            return new Domain_Partition
            {
                Identity = new Identity
                {
                    Id = partitionProto.Id,
                    Name = partitionProto.Name
                },
                Fqn = partitionProto.Fqn,
                VariantType = VariantTypeMapper.FromProto(partitionProto.VariantType)
            };
        }

        /// <summary>
        /// A new generated client wraps the shared invoker on every call.
        /// </summary>
        private PartitionService.PartitionServiceClient CreateClient()
        {
            return new PartitionService.PartitionServiceClient(_callInvoker);
        }
    }
}
