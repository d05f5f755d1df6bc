/*
 * Parameterless delegate that wraps an RPC body so it can be handed to a helper and run later.
 */
namespace BELBEDOR.Grpc
{
    public delegate T GrpcCall<out T>();
}
