/*
 * Sets a new item name and marks the whole item UPDATE, replacing whatever action the item had.
 */
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Dto.Builders;
using System;

namespace BELBEDOR.Core.Rebase.Diff.Action
{
    class ChangeNameDiffAction : DiffAction
    {
        private readonly string _name;

        public ChangeNameDiffAction(string name) {
            _name = Preconditions.CheckNotNull(name);
        }

        public void Apply(ItemBuilder item) {
            item.Name = _name;
            item.Action = Dto.Action.UPDATE;
        }

    }

}
