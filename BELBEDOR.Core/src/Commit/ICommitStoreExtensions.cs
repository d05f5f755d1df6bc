/*
 * Reads a channel's stored commit and falls back to the genesis marker when the store returns
 * null, so a channel with nothing stored starts from genesis.
 */
using System.Threading.Tasks;
using BELBEDOR.Core.Commit;

namespace BELBEDOR.Core.Commit
{
    public static class ICommitStoreExtensions
    {
        public const string GENESIS = "genesis";

        public static async Task<string> GetOrGenesis(this ICommitStore commitStore, string channelName)
        {
            return await commitStore.Get(channelName) ?? GENESIS;
        }
    }
}
