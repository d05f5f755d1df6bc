/*
 * Compares shapes by dictionary key. A new shape becomes an AddShapeDiffAction, and a missing
 * shape becomes a RemoveShapeDiffAction. A changed shape becomes attribute actions followed by
 * relation actions.
 */
using System.Collections.Generic;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Rebase.Diff.Action;

namespace BELBEDOR.Core.Rebase.Diff
{
    using Shape = BELBEDOR.Core.Dto.Shape;
    class ShapesDiffer
    {

        /// <summary>
        /// The handler keeps no state, so one instance serves every call.
        /// </summary>
        private readonly Handler<string, Shape> _handler = new ShapeDtoHandler();

        public IList<DiffAction> Diff(IDictionary<string, Shape> oldShapes, IDictionary<string, Shape> newShapes) {
            return Differ.Diff(_handler, oldShapes, newShapes);
        }

        class ShapeDtoHandler : Handler<string, Shape> {
            public override DiffAction HandleAdd(string id, Shape newDto) {
                return new AddShapeDiffAction(newDto);
            }

            public override DiffAction HandleRemove(string id, Shape oldDto) {
                return new RemoveShapeDiffAction(oldDto);
            }

            /// <summary>
            /// A changed shape is not replaced whole; only its attribute and relation differences
            /// become actions, so other differences between the two shapes produce no action.
            /// </summary>
            public override IList<DiffAction> HandleDiff(string id, Shape oldShape, Shape newShape)
            {
                var diffs = new List<DiffAction>();
                diffs.AddRange(
                    AttributesDiffer.Diff(oldShape, newShape));
                diffs.AddRange(RelationDiffer.Diff(oldShape, newShape));
                return diffs;
            }
        }

    }

}
