/*
 * Compares two dictionaries key by key and asks a handler for actions. A key present only in the
 * new dictionary becomes an add, a key present only in the old one becomes a remove, and a key in
 * both with unequal values becomes a diff.
 */
using System.Collections.Generic;
using BELBEDOR.Core.Rebase.Diff.Action;

namespace BELBEDOR.Core.Rebase.Diff
{
    static class Differ
    {

        public static List<DiffAction> Diff<K, V>(Handler<K, V> handler, 
            IDictionary<K, V> oldOnes, 
            IDictionary<K, V> newOnes
        ) {
            var diffs = new List<DiffAction>();

            // A HashSet gives no defined iteration order, so the order of the returned actions
            // across keys is not guaranteed.
            var ids = new HashSet<K>(oldOnes.Keys);
            ids.UnionWith(newOnes.Keys);
            foreach (var id in ids) {
                V oldDto;
                oldOnes.TryGetValue(id, out oldDto);
                V newDto;
                newOnes.TryGetValue(id, out newDto);

                // A null value counts as absent: old present with new null becomes a remove. When
                // both values are null, no action is produced.
                if (oldDto == null && newDto != null)
                {
                    diffs.Add(handler.HandleAdd(id, newDto));
                }
                else if (oldDto != null && newDto == null)
                {
                    diffs.Add(handler.HandleRemove(id, oldDto));
                }
                else if (oldDto != null && !oldDto.Equals(newDto))
                {
                    diffs.AddRange(handler.HandleDiff(id, oldDto, newDto));
                }
            }
            return diffs;
        }

    }

}
