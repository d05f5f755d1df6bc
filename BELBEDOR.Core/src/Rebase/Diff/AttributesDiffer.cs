/*
 * Compares the attribute maps of two shapes by property id. Each added, removed or changed value
 * becomes a property action aimed at newShape's id.
 */
using System.Collections.Generic;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Rebase.Diff.Action;

namespace BELBEDOR.Core.Rebase.Diff
{
    using Shape = BELBEDOR.Core.Dto.Shape;
    class AttributesDiffer
    {

        public static IList<DiffAction> Diff(Shape oldShape, Shape newShape) 
        {
            return Differ.Diff(new ShapeDtoHandler(newShape), oldShape.Attributes, newShape.Attributes);
        }

        class ShapeDtoHandler : Handler<string, Value> {
            private readonly Shape _shape;

            public ShapeDtoHandler(Shape shape) {
                _shape = Preconditions.CheckNotNull(shape);
            }

            public override DiffAction HandleAdd(string id, Value newDto)
            {
                return new AddPropertyDiffAction(_shape.Id, id, newDto);
            }

            public override DiffAction HandleRemove(string id, Value oldDto)
            {
                return new RemovePropertyDiffAction(_shape.Id, id);
            }

            /// <summary>
            /// A changed value produces one AddPropertyDiffAction instead of the default
            /// remove-then-add. Because the key already exists, the value is stored as UPDATE; for
            /// example, "color" going from red to blue becomes a single UPDATE to blue.
            /// </summary>
            public override IList<DiffAction> HandleDiff(string id, Value oldDto, Value newDto)
            {
                return new List<DiffAction>
                {
                    new AddPropertyDiffAction(_shape.Id, id, newDto)
                };
            }
        }

    }

}
