/*
 * Adds a relation marked ADD to a shape. A relation with an equal link locator is replaced in
 * place, so after this action that locator appears at most once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Dto.Builders;
using BELBEDOR.Core.Locator;

namespace BELBEDOR.Core.Rebase.Diff.Action
{
    class AddRelationDiffAction : ShapeDiffAction
    {
        private readonly Relation _relation;

        public AddRelationDiffAction(string shapeId, Relation relation)
            : base(shapeId)
        {
            _relation = Preconditions.CheckNotNull(relation);
        }

        protected override void Apply(ShapeBuilder shape)
        {
            var relation = _relation.AsBuilder();
            relation.Action = Dto.Action.ADD;
            AddOrReplace(shape.Relations, relation, builder => builder.LinkLocator);
        }

        public static void AddOrReplace<K, T>(IList<T> list, T newItem, Func<T, K> keyGetter)
        {
            var newKey = keyGetter(newItem);
            // Each item is paired with its index, and the first item whose key Equals the new key
            // is replaced at the same position; with no match the new item is appended. For
            // example, [A, B] with a key equal to B's becomes [A, new]. A null new key throws
            // here.
            var old = list.Select((item, index) => new {Item = item, Index = index})
                .FirstOrDefault(x => newKey.Equals(keyGetter(x.Item)));
            if (old != null)
            {
                list[old.Index] = newItem;
            }
            else
            {
                list.Add(newItem);
            }
        }

    }

}
