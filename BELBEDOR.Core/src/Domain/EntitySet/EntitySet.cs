/*
 * Defines two EntitySetLike records: a full entity set with identity, partition, Fqn and
 * VariantType, and a lighter reference holding only partition and entity-set identities.
 */
#nullable enable
using BELBEDOR.Core.Domain.Lifecycle;

namespace BELBEDOR.Core.Domain.EntitySet
{
    public record EntitySet : EntitySetLike
    {
        public Identity Identity { get; init; } = new();
        
        public Identity Partition { get; init; } = new();

        public string Fqn { get; init; } = "";
        
        public VariantType VariantType { get; init; }

        protected override Identity GetIdentity() => Identity;

        protected override Identity GetPartition() => Partition;
    }
    
    public record EntitySetReference : EntitySetLike
    {
        public Identity Partition { get; init; } = new();
        
        public Identity EntitySet { get; init; } = new();

        /// <summary>
        /// The referenced set's identity stands in as this record's own, so GetId and GetName yield
        /// the target's values.
        /// </summary>
        protected override Identity GetIdentity() => EntitySet;

        protected override Identity GetPartition() => Partition;
    }
}
