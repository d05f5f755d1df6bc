/*
 * Adds nothing to InMemoryStore; it only gives it another type name.
 */
using System.Collections.Immutable;
using BELBEDOR.Persistence.Memory;

namespace BELBEDOR.Core.Transport.Internal
{
    public class NoopStore : InMemoryStore
    {
        public NoopStore() : base()
        { 
        }
    }
}
