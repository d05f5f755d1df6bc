/*
 * Init-only record describing a partition by its Identity, Fqn and VariantType, with Fqn
 * defaulting to an empty string.
 */
using BELBEDOR.Core.Domain.Lifecycle;

namespace BELBEDOR.Core.Domain.Partition
{
    public record Partition
    {
        public Identity Identity { get; init; } = new();

        public string Fqn { get; init; } = "";
        
        public VariantType VariantType { get; init; }
    }
}
