/*
 * Merges a modified item by applying both sides' changes to the base; additions and removals
 * return null and are left to Rebaser.
 */
using System.Collections.Generic;
using NLog;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Rebase.Diff;
using BELBEDOR.Core.Rebase.Diff.Action;

namespace BELBEDOR.Core.Rebase.Strategy
{
    internal class ThreeWayMergeStrategy : RebaseStrategy
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private readonly ItemDiffer _itemDiffer = new ItemDiffer();
        public Item MergeModifiedItems(Item remoteItem, Item baseItem, Item localItem)
        {
            /* No need to merge differences in parties if they are the same */
            if (baseItem.Equals(remoteItem))
            {
                return null;
            }

            // Remote diff actions come first and local ones follow, all applied to baseItem in
            // that list order; an unchanged remote returns null even when local changed.
            var diffActions = new List<DiffAction>(_itemDiffer.Diff(baseItem, remoteItem));
            diffActions.AddRange(_itemDiffer.Diff(baseItem, localItem));
            logger.Trace("diff = {}", diffActions);

            return _itemDiffer.Apply(baseItem, diffActions);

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
