/*
 * Builds BELBEDOR Shape objects for connector items, attaching the given property and relation
 * resolvers and giving every shape the type "main".
 */
using BELBEDOR.Core.Shape;
using BELBEDOR.Core.Shape.Dto;

using Syrerio.Genesys.Connector.PrireVex.Plugin.Definition.Resolver;

namespace Syrerio.Genesys.Connector.PrireVex.Plugin.Definition.Helpers
{
    public static class ShapeDefinitionHelper
    {
        /// <summary>
        /// Every shape built here gets this type, whatever its source.
        /// </summary>
        private const string TYPE = "main";

        internal static Shape<T> ShapeHolderToShape<T>(string shapeId, BELBEDORDynamicRelationsResolver<T> relationResolver, BELBEDORDynamicPropertiesResolver<T> propResolver) where T : Syrerio.Genesys.Connector.PrireVex.Api.Domain.BELBEDORBaseClass
        {
            return new Shape<T>.Builder()
            {
                ShapeId = shapeId,
                ShapeType = TYPE
            }.WithPropertyResolver(propResolver).WithRelationResolver(relationResolver).Build();
        }

        /// <summary>
        /// Works like ShapeHolderToShape, except the id is read from the definition's ShapeId.Id,
        /// so a definition without a ShapeId throws before building.
        /// </summary>
        internal static Shape<T> ShapeDefinitionToShape<T>(ShapeDefinition shapeDef, BELBEDORDynamicRelationsResolver<T> relationResolver, BELBEDORDynamicPropertiesResolver<T> propResolver) where T : Syrerio.Genesys.Connector.PrireVex.Api.Domain.BELBEDORBaseClass
        {

            return new Shape<T>.Builder()
            {
                ShapeId = shapeDef.ShapeId.Id,
                ShapeType = TYPE
            }.WithPropertyResolver(propResolver).WithRelationResolver(relationResolver).Build();
        }
    }
}
