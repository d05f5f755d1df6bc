/*
 * Supplies a key-value Store for a given string id.
 */
using BELBEDOR.Persistence.KV;

namespace BELBEDOR.Persistence
{
    public interface IAutoLoadStoreFactory
    {
        Store Provide(string id);
    }
}
