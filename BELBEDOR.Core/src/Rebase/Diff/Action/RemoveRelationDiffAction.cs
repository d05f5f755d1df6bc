/*
 * Marks a relation REMOVE in a shape. The relation comes either from an existing Relation or is
 * rebuilt from a deleted TypedLinkLocator. Normally the first relation with an equal link locator
 * is flagged in place, and a REMOVE copy is appended only when none matches. In append-only mode
 * the copy is always appended, even if a match exists.
 */
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Dto.Builders;
using BELBEDOR.Core.Locator;

namespace BELBEDOR.Core.Rebase.Diff.Action
{
    class RemoveRelationDiffAction : ShapeDiffAction
    {

        private readonly Relation _relation;
        /// <summary>
        /// When true, the search for an existing relation is skipped and a REMOVE entry is always
        /// added.
        /// </summary>
        private readonly bool _appendOnly;

        public RemoveRelationDiffAction(string shapeId, Relation relation, bool appendOnly = false) : base(shapeId) {
            _relation = Preconditions.CheckNotNull(relation);
            _appendOnly = appendOnly;
        }

        public static RemoveRelationDiffAction From(TypedLinkLocator deletedLinkLocator)
        {
            return new RemoveRelationDiffAction(deletedLinkLocator.GetShapeId(), CreateRelation(deletedLinkLocator));
        }

    
        public static RemoveRelationDiffAction AppendOnlyFrom(TypedLinkLocator deletedLinkLocator)
        {
            return new RemoveRelationDiffAction(deletedLinkLocator.GetShapeId(), CreateRelation(deletedLinkLocator), true);
        }

        /// <summary>
        /// The rebuilt relation's address holds only the target locator, taken from the deleted
        /// link locator.
        /// </summary>
        private static Relation CreateRelation(TypedLinkLocator deletedLinkLocator)
        {
            return new Relation
            {
                LinkLocator = deletedLinkLocator.GetInternalLinkLocator(), 
                Action = Dto.Action.REMOVE,
                Name = deletedLinkLocator.GetRelationName(),
                TargetAddress = new Address {Locator = deletedLinkLocator.Target}
            };
        }

        protected override void Apply(ShapeBuilder shape) {
            var linkLocator = _relation.LinkLocator;
            if (!_appendOnly)
            {
                foreach (var relation in shape.Relations)
                {
                    if (!relation.LinkLocator.Equals(linkLocator))
                    {
                        continue;
                    }

                    // Only the first match is flagged; later relations with the same locator stay
                    // unchanged.
                    relation.Action = Dto.Action.REMOVE;
                    return;
                }
            }
            
            // This point is reached in append-only mode, or when no relation matched.
            var relationBuilder = _relation.AsBuilder();
            relationBuilder.Action = Dto.Action.REMOVE;
            shape.Relations.Add(relationBuilder);
        }

    }
}
