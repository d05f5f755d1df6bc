/*
 * Moves an item's dynamic properties in and out of BELBEDORBaseClass.Properties. Apply stores the
 * given dictionary on the item, and CreateValuesByName returns what is stored; neither method uses
 * the shape argument.
 */
using Syrerio.Genesys.Connector.PrireVex.Api.Domain;
using BELBEDOR.Core.Dto;
using BELBEDOR.Core.Shape;
using BELBEDOR.Core.Shape.Dynamic;
using System.Collections.Generic;

namespace Syrerio.Genesys.Connector.PrireVex.Plugin.Definition.Resolver
{
    internal class BELBEDORDynamicPropertiesResolver<T> : PropertyResolver<T> where T : BELBEDORBaseClass
    {
        public void Apply(T item, ShapeId shape, IDictionary<string, Value> properties)
        {
            item.Properties = properties;
        }

        public IDictionary<string, Value> CreateValuesByName(ShapeId shape, T item)
        {
            return item.Properties;
        }
    }
}
