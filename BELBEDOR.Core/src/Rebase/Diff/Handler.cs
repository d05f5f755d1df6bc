/*
 * Callbacks that Differ invokes per key. By default a changed value becomes a remove followed by
 * an add.
 */
using System.Collections.Generic;
using BELBEDOR.Core.Rebase.Diff.Action;

namespace BELBEDOR.Core.Rebase.Diff
{
    abstract class Handler<K, V>
    {
        public abstract DiffAction HandleAdd(K id, V newDto);

        public abstract DiffAction HandleRemove(K id, V oldDto);

        /// <summary>
        /// The remove comes first so that, applied in list order, the add sees the old entry
        /// already flagged and then overwrites it.
        /// </summary>
        public virtual IList<DiffAction> HandleDiff(K id, V oldDto, V newDto) {
            return new List<DiffAction> {
                HandleRemove(id, oldDto),
                HandleAdd(id, newDto)
            };
        }
    }

}
