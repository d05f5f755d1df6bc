/*
 * Pairs an actor with a scoped resource, serialized through PermissionRequestConverter.
 */
using Newtonsoft.Json;

namespace BELBEDOR.Core.Rest.Permission;

[JsonConverter(typeof(PermissionRequestConverter))]
public record PermissionRequest
{
    public TypedActor Actor { get; init; } = new();

    public ScopedResource Resource { get; init; } = new();
}
