/*
 * Keeps local changes. A modified item is merged only when the remote changed it and the local
 * side did not, and additions and removals are never merged, so Rebaser either reverts or skips
 * them.
 */
using System.Collections.Generic;
using NLog;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Rebase.Diff;
using BELBEDOR.Core.Rebase.Diff.Action;

namespace BELBEDOR.Core.Rebase.Strategy
{
    /**
     * Strategy that accepts changes and conflicts from this party (the local)
     */
    public class AcceptYoursStrategy : RebaseStrategy
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private readonly ItemDiffer _itemDiffer = new ItemDiffer();
        public Item MergeModifiedItems(Item remoteItem, Item baseItem, Item localItem)
        {
            // Example: base equals local and remote differs, so remoteChange is true and
            // localChange is false, and the result is base with the base-to-remote diff applied;
            // if both differ from base, the result is null.
            bool remoteChange = !baseItem.Equals(remoteItem);
            bool localChange = !baseItem.Equals(localItem);

            /* Filter out because there is a local change and a remote change */
            if (remoteChange)
            {
                if (localChange)
                {
                    return null;
                }

                IList<DiffAction> diffActions = _itemDiffer.Diff(baseItem, remoteItem);
                logger.Trace("diff = {}", diffActions);
                return _itemDiffer.Apply(baseItem, diffActions);
            }

            return null;
        }

        public Item MergeAdded(Item remoteAdded, Item localItem)
        {
            return null;
        }

        public Item MergeRemoved(Item remoteRemoved, Item localItem)
        {
            return null;
        }
    }
}
