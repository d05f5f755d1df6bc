/*
 * Holds an editable copy of an item and its shape builders, and turns them back into an immutable
 * item. Setting a non-NOOP action pushes it down to every shape builder the item holds at that
 * moment. Build first builds the shapes in list order, numbering them from 1. It then derives the
 * item's action from those shapes before handing the builder and shapes to Item.From.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using BELBEDOR.Core.Locator;

namespace BELBEDOR.Core.Dto.Builders
{
    public class ItemBuilder
    {
        public BelbedorItemType Type { get; set; }
        public ItemLocator Locator { get; set; }
        public string Name { get; set; }
        public Reference Subscription { get; set; }
        public IList<ShapeBuilder> Shapes { get; set; }
        public string CorrelationId { get; set; }

        public Action _action;

        public Action Action
        {
            get
            {
                return _action;
            }
            // Only non-NOOP values cascade, so resetting to NOOP leaves the shape actions as they
            // were, and shapes added after the set do not receive the action.
            set
            {
                if (value != Action.NOOP)
                    foreach (var shape in Shapes)
                        shape.Action = value;
                _action = value;
            }
        }

        public ItemBuilder(Item item)
        {
            Type = item.Type;
            Locator = item.Locator;
            Name = item.Name;
            Subscription = item.Subscription;
            Shapes = item.Shapes.Select(s => s.AsBuilder()).ToList();
            CorrelationId = item.CorrelationId;
            _action = item.Action;
        }

        public ItemBuilder()
        {
            Type = BelbedorItemType.REAL;
            Locator = ItemLocator.Empty;
            Name = "";
            Subscription = new Reference("authoritative", "authoritative");
            Shapes = new List<ShapeBuilder>();
            CorrelationId = "";
            _action = Action.NOOP;
        }
        
        public ItemBuilder AddShape(ShapeBuilder shape)
        {
            Shapes.Add(shape);
            return this;
        }
        
        public ItemBuilder WithLocator(ItemLocator locator)
        {
            Locator = locator;
            return this;
        }

        public Item Build()
        {
            // Shapes must be built first, because each shape's Build settles its own cascaded
            // action, which CascadeAction then reads.
            var shapes= BuildShapes();
            _action = CascadeAction(Action, shapes);
            return Item.From(this, shapes.ToImmutableList());
        }

        private IList<Shape> BuildShapes()
        {
            // Order follows the current list position and overwrites any order copied from an
            // existing shape; three builders get 1, 2 and 3.
            int order = 1;
            var result = new List<Shape>();
            foreach (var shapeBuilder in Shapes)
            {
                shapeBuilder.Order = order++;
                result.Add(shapeBuilder.Build());
            }

            return result;
        }

        /// <summary>
        /// An explicit action wins. Otherwise any changed shape turns a NOOP item into UPDATE, and
        /// with no changed shapes it stays NOOP.
        /// </summary>
        private static Action CascadeAction(Action action, IEnumerable<Shape> shapes)
        {
            if (action != Action.NOOP) return action;
            
            return shapes.Any(shape => shape.Action != Action.NOOP)
                ? Action.UPDATE
                : action;
        }

        /// <summary>
        /// Returns null when no builder has that id, and returns the first match if ids repeat.
        /// </summary>
        public ShapeBuilder GetShapeById(string shapeId)
        {
            return Shapes.FirstOrDefault(s => s.Id == shapeId);
        }
    }

    internal static class ItemExtensions
    {
        public static ItemBuilder AsBuilder(this Item item)
        {
            return new ItemBuilder(item);
        }
    }
}
