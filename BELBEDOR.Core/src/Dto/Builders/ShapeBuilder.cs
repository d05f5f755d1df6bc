/*
 * Holds an editable copy of a shape with its attributes and relation builders, and rebuilds it
 * through Shape.From. Setting a non-NOOP action rewrites the action on every relation builder and
 * attribute value. When the shape itself is NOOP, Build derives UPDATE from any changed relation
 * or attribute.
 */
using System.Collections.Generic;
using System.Linq;

namespace BELBEDOR.Core.Dto.Builders
{
    public class ShapeBuilder
    {
        public int Order { get; set; }
        public string Id { get; set; }
        public string Type { get; set; }
        public IDictionary<string, Value> Attributes { get; set; }
        public IList<RelationBuilder> Relations { get; set; }

        public Action _action;

        public Action Action
        {
            get
            {
                return _action;
            }
            set
            {
                if (value != Action.NOOP)
                {
                    foreach (var relationBuilder in Relations)
                        relationBuilder.Action = value;
                    // The keys are copied to a list first because assigning into the dictionary
                    // while enumerating its live key collection would throw. Each value is
                    // replaced by a copy that carries the new action.
                    foreach (var key in Attributes.Keys.ToList())
                        Attributes[key] = Attributes[key] with {Action = value};
                }
                _action = value;
            }
        }

        public ShapeBuilder(Shape shape)
        {
            Id = shape.Id;
            Type = shape.Type;
            // Attributes go into a new dictionary, so adding or replacing entries here does not
            // touch the source shape's collection.
            Attributes = new Dictionary<string, Value>(shape.Attributes);
            Relations = shape.Relations.Select(rel => rel.AsBuilder()).ToList();
            _action = shape.Action;
            Order = shape.Order;
        }

        /// <summary>
        /// Order starts at 0 here; ItemBuilder's Build numbers it before building the shape.
        /// </summary>
        public ShapeBuilder()
        {
            Id = "";
            Type = "";
            Attributes = new Dictionary<string, Value>();
            Relations = new List<RelationBuilder>();
            _action = Action.NOOP;
        }

        public Shape Build()
        {
            _action = CascadeAction(Action);
            return Shape.From(this);
        }

        private Action CascadeAction(Action action)
        {
            if (action != Action.NOOP)
                return action;

            if (Relations.Any(r => r.Action != Action.NOOP))
                return Action.UPDATE;
            
            if (Attributes.Any(r => r.Value.Action != Action.NOOP))
                return Action.UPDATE;

            return action;
        }
    }

    internal static class ShapeExtensions
    {
        public static ShapeBuilder AsBuilder(this Shape shape)
        {
            return new ShapeBuilder(shape);
        }
    }
}
