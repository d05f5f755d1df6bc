/*
 * Builds the reserved bucket paths under the '__sdk' prefix for commits and per-channel item
 * repositories by formatting channel names and commit ids into fixed templates. Names and ids are
 * inserted as given, with no escaping, so a '/' inside them adds extra path levels.
 * ItemsLocalChanges and ItemsRemote extend the per-commit Items path rather than having templates
 * of their own.
 */
using System;

namespace BELBEDOR.Core
{
    public class BucketNames
    {
        public const String SdkPrefix = "__sdk"; //Reserved SDK bucket prefix, can't be used by other users

        public const string Commits = "__sdk/repository/commits";

        /// <summary>
        /// Drafts nest under the commits path, so a listing of the commits bucket's children can
        /// include this drafts path.
        /// </summary>
        public const string CommitDrafts = "__sdk/repository/commits/drafts";
        
        private const string itemsRepoPrefix = "__sdk/repository/items/{0}";
        private const string itemsRepoParent = "__sdk/repository/items/{0}/items";
        /// <summary>
        /// Example: channel 'orders' and commit 'c1' give '__sdk/repository/items/orders/items/c1'.
        /// </summary>
        private const string itemsRepo = "__sdk/repository/items/{0}/items/{1}";
        private const string itemsRepoMetadata = "__sdk/repository/items/{0}/items/{1}/metadata";
        private const string itemsRepoDrafts = "__sdk/repository/items/{0}/drafts";
        private const string itemsRepoCache = "__sdk/repository/items/{0}/cache";
        private const string itemsRepoRefresh = "__sdk/repository/items/{0}/refresh";
        private const string itemsEnvelopesRepo = "__sdk/repository/items/{0}/envelopes";
        private const string itemsCorrelationsRepo = "__sdk/repository/items/{0}/correlations";

        /// <summary>
        /// This is the common prefix of every Items, ItemsMetadata, ItemsLocalChanges and
        /// ItemsRemote path for the same channel.
        /// </summary>
        public static String ItemsParent(string channelName)
        {
            return String.Format(itemsRepoParent, channelName);
        }
        
        public static String Items(string channelName, string commitId)
        {
            return String.Format(itemsRepo, channelName, commitId);
        }

        public static String ItemsMetadata(string channelName, string commitId)
        {
            return String.Format(itemsRepoMetadata, channelName, commitId);
        }

        public static string ItemDrafts(string channelName)
        {
            return String.Format(itemsRepoDrafts, channelName);
        }

        public static string ItemsCache(string channelName)
        {
            return String.Format(itemsRepoCache, channelName);
        }

        public static String ItemsRepoRefresh(string channelName)
        {
            return String.Format(itemsRepoRefresh, channelName);
        }

        public static string ItemsEnvelopesRepo(string channelName)
        {
            return String.Format(itemsEnvelopesRepo, channelName);
        }

        public static string ItemsCorrelationsRepo(string channelName)
        {
            return String.Format(itemsCorrelationsRepo, channelName);
        }

        public static string ItemsLocalChanges(string channelName, string commitId)
        {
            // Example: ('orders', 'c1') gives '__sdk/repository/items/orders/items/c1/changes', a
            // child of the Items path.
            return Items(channelName, commitId) + "/changes";
        }

        public static String ItemsRemote(string channelName, string commitId)
        {
            return Items(channelName, commitId) + "/remote";
        }
    }
}
