/*
 * Store type that adds nothing to the key-value Store base.
 */
using BELBEDOR.Persistence.KV;

namespace Syrerio.Addin.BELBEDOR.Plugin.Stores
{
    public class CommitStore : Store
    {
    }
}
