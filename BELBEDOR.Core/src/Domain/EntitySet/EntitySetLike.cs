/*
 * Abstract base giving entity sets and references one read-only view: subclasses supply identity
 * and partition, and the public getters return their Id and Name strings.
 */
#nullable enable
using BELBEDOR.Core.Domain.Lifecycle;

namespace BELBEDOR.Core.Domain.EntitySet
{
    public abstract record EntitySetLike
    {
        protected abstract Identity GetIdentity();

        protected abstract Identity GetPartition();

        public string GetId() => GetIdentity().Id;

        public string GetName() => GetIdentity().Name;

        public string GetPartitionId() => GetPartition().Id;

        public string GetPartitionName() => GetPartition().Name;
    }
}
