/*
 * Resolves shapes for connector items. GetShapes builds one shape from the item's own ShapeId, and
 * Resolve builds one per shape definition; each shape gets fresh dynamic relation and property
 * resolvers. Matches accepts any list of shape ids.
 */
using BELBEDOR.Core.Shape;
using BELBEDOR.Core.Shape.Dto;
using BELBEDOR.Core.Shape.Dynamic;
using System.Collections.Generic;

using Syrerio.Genesys.Connector.PrireVex.Api.Domain;
using Syrerio.Genesys.Connector.PrireVex.Plugin.Definition.Helpers;
using Syrerio.Genesys.Connector.PrireVex.Plugin.Definition.Resolver;

namespace Syrerio.Genesys.Connector.PrireVex.Plugin.Definition.Resolver
{
    public class BELBEDORDynamicShapeResolver<T> : ShapeResolver<T> where T : BELBEDORBaseClass
    {
        public IList<Shape<T>> GetShapes(T item)
        {
         
                var shapes = new List<Shape<T>>();


                var shape = ShapeDefinitionHelper.ShapeHolderToShape(item.ShapeId, new BELBEDORDynamicRelationsResolver<T>(), new BELBEDORDynamicPropertiesResolver<T>());

                shapes.Add(shape);

                return shapes;


            
        }

        public bool Matches(IList<string> shapeIds)
        {


            // Returns true for any input, including an empty list.
            return true;

        }

        public IList<Shape<T>> Resolve(IDictionary<string, ShapeDefinition> shapesByName)
        {
            var shapes = new List<Shape<T>>();
            // Only the dictionary values are used: keys are ignored and the shape id comes from
            // each definition. An empty dictionary gives an empty list.
            foreach (var shapeDef in shapesByName.Values)
            {
                var shape = ShapeDefinitionHelper.ShapeDefinitionToShape(shapeDef, new BELBEDORDynamicRelationsResolver<T>(), new BELBEDORDynamicPropertiesResolver<T>());
                shapes.Add(shape);
            }
            return shapes;
        }
    }
}
