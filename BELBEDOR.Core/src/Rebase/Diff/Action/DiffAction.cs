/*
 * An internal action applied to an ItemBuilder that returns nothing.
 */
using BELBEDOR.Core.Dto.Builders;

namespace BELBEDOR.Core.Rebase.Diff.Action
{
	internal interface DiffAction
	{
		void Apply(ItemBuilder item);
	}
}
