/*
 * Sets the item's correlation id. Unlike ChangeNameDiffAction, it leaves the item's action as it
 * was.
 */
using System;
using BELBEDOR.Core.Dto.Builders;

namespace BELBEDOR.Core.Rebase.Diff.Action
{
    class SetCorrelationIdDiffAction : DiffAction
    {
        private readonly string _correlationId;

        public SetCorrelationIdDiffAction(string correlationId) {
            _correlationId = Preconditions.CheckNotNull(correlationId);
        }

        public void Apply(ItemBuilder item) {
            item.CorrelationId = _correlationId;
        }

    }
}
