using System.Collections.Generic;
using NLog;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Rebase.Diff;
using BELBEDOR.Core.Rebase.Diff.Action;

namespace BELBEDOR.Core.Rebase.Strategy
{
    /**
     * Strategy that accepts changes and conflicts from the other party (the remote)
     */
    public class AcceptTheirsStrategy : RebaseStrategy
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private readonly ItemDiffer _itemDiffer = new ItemDiffer();
        /// <summary>
        /// Remote wins. Local edits are undone back to base, then remote's changes are applied on
        /// top. Returns null when remote has no change.
        /// </summary>
        public Item MergeModifiedItems(Item remoteItem, Item baseItem, Item localItem)
        {
            /* Accept all Remote changes + discard local changes in case of conflicts (AcceptTheirs) */
            if (baseItem.Equals(remoteItem))
            {
                return null; /* No changes (Remote has no changes) */
            }

            var diffActions = new List<DiffAction>();
            diffActions.AddRange(_itemDiffer.Diff(localItem, baseItem));
            diffActions.AddRange(_itemDiffer.Diff(baseItem, remoteItem));
            logger.Trace("diff = {}", diffActions);

            return _itemDiffer.Apply(baseItem, diffActions);
        }

        /// <summary>
        /// The result equals remote's version, built by diffing from local toward remote.
        /// </summary>
        public Item MergeAdded(Item remoteAdded, Item localItem)
        {
            /* Accept Remote ADD + accept remote changes to this Item */
            IList<DiffAction> localChangesToRemote = _itemDiffer.Diff(localItem, remoteAdded);
            logger.Trace("diff = {}", localChangesToRemote);

            return _itemDiffer.Apply(localItem, localChangesToRemote);
        }

        /// <summary>
        /// The removal is applied unconditionally, whatever local holds.
        /// </summary>
        public Item MergeRemoved(Item remoteRemoved, Item localItem)
        {
            /* Accept the removal */
            return remoteRemoved with { Action = Action.REMOVE };
        }
    }
}
