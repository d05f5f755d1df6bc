/*
 * Compares the relations of two shapes, keyed by link locator, and produces relation actions aimed
 * at newShape's id. A changed relation uses the default HandleDiff, a remove followed by an add.
 * The remove flags the existing relation REMOVE, and the add then replaces it at the same index,
 * marked ADD. The net result is the new relation marked ADD.
 */
using System.Collections.Generic;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Locator;
using BELBEDOR.Core.Rebase.Diff.Action;

namespace BELBEDOR.Core.Rebase.Diff
{
    using Shape = BELBEDOR.Core.Dto.Shape;
    class RelationDiffer
    {

        public static IList<DiffAction> Diff(Shape oldShape, Shape newShape) 
        {
            return Differ.Diff(new ShapeDtoHandler(newShape), GetRelationsByLinkLocator(oldShape), 
                GetRelationsByLinkLocator(newShape));
        }

        private static IDictionary<LinkLocator, Relation> GetRelationsByLinkLocator(Shape shape)
        {
            var relationsByLinkLocator = new Dictionary<LinkLocator, Relation>();
            foreach (var relation in shape.Relations)
            {
                // When two relations share a link locator, the last one wins and the earlier one
                // is left out of the comparison.
                relationsByLinkLocator[relation.LinkLocator] = relation;
            }
            return relationsByLinkLocator;
        }

        class ShapeDtoHandler : Handler<LinkLocator, Relation>
        {

            private readonly Shape _shape;

            public ShapeDtoHandler(Shape shape)
            {
                _shape = Preconditions.CheckNotNull(shape);
            }
            
            public override DiffAction HandleAdd(LinkLocator id, Relation newDto)
            {
                return new AddRelationDiffAction(_shape.Id, newDto);
            }

            public override DiffAction HandleRemove(LinkLocator id, Relation oldDto)
            {
                return new RemoveRelationDiffAction(_shape.Id, oldDto);
            }
        }
    }

}
