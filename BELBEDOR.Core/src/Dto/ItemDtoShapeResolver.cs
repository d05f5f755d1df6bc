/*
 * Supplies a shape resolver for DTO items that contributes no shapes: GetShapes and Resolve each
 * return a new empty list, and Matches accepts every list of shape ids.
 */
using System.Collections.Generic;
using BELBEDOR.Core.Shape;
using BELBEDOR.Core.Shape.Dto;
using BELBEDOR.Core.Shape.Dynamic;

namespace BELBEDOR.Core.Dto
{
    internal class ItemDtoShapeResolver : ShapeResolver<Item>
    {
        public IList<Shape<Item>> GetShapes(Item item)
        {
            return new List<Shape<Item>>();
        }

        public IList<Shape<Item>> Resolve(IDictionary<string, ShapeDefinition> shapesByName)
        {
            return new List<Shape<Item>>();
        }

        public bool Matches(IList<string> shapeIds)
        {
            return true;
        }
    }
}
