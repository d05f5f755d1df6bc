/*
 * Wraps an awaited gRPC call so a NotFound RpcException becomes an empty list, while results and
 * all other exceptions pass through unchanged.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Grpc.Core;
using BELBEDOR.Core;

namespace BELBEDOR.Grpc
{
    public static class GrpcAspect
    {
        public static async Task<IList<T>> CallOrEmptyList<T>(GrpcCall<Task<IList<T>>> call)
        {
            try
            {
                return await call();
            }
            catch (RpcException e) when (e.StatusCode == StatusCode.NotFound)
            {
                return new List<T>();
            }
        }
    }
}
