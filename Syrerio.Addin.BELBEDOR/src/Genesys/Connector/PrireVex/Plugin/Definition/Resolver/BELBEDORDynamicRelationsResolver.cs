/*
 * Derives shape relations for connector items. GetRelations takes the names from an item's current
 * relationships, and Resolve builds them from relation definitions filtered by a target resolver.
 * Each relation gets a ReferenceManager for its own name, so links created through it are stored
 * back under that name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BELBEDOR.Core.Shape;
using BELBEDOR.Core.Shape.Dto;
using BELBEDOR.Core.Shape.Dynamic;
using Syrerio.Genesys.Connector.PrireVex.Api.Domain;

using Syrerio.Genesys.Connector.PrireVex.Plugin.Definition.Link;

namespace Syrerio.Genesys.Connector.PrireVex.Plugin.Definition.Resolver
{
    class BELBEDORDynamicRelationsResolver<T> : RelationResolver<T> where T : BELBEDORBaseClass
    {
  
        public IList<IRelation<T>> GetRelations(ShapeId shape, T item)
        {
            List<IRelation<T>> list = new List<IRelation<T>>();
            

            foreach (var relation in item.GetRelationships())
            {
                // Because of this inner loop, a relationship with no links adds nothing, and the
                // Any check keeps one entry per name. Example: {"a": [l1, l2], "b": []} yields
                // only "a".
                foreach (var link in relation.Value)
                {

                    if (!list.Any(r => r.Name.Equals(relation.Key)))
                    {
                        // Targets are typed as BELBEDORBaseClass here, whereas Resolve uses T.
                        list.Add(new Relation<T, BELBEDORBaseClass>(relation.Key, new ReferenceManager<T, BELBEDORBaseClass>(relation.Key)));
                    }


                }
            }
            return list;
        }

        /// <summary>
        /// Adds one relation for each definition that has at least one target the target resolver
        /// reports as present, so each name appears once however many targets are present.
        /// </summary>
        public IList<IRelation<T>> Resolve(ShapeId shape, IDictionary<string, RelationDefinition> relationDefinitions, TargetResolver targetResolver)
        {
            var shapeRelations = new List<IRelation<T>>();
            foreach (var relationDefinition in relationDefinitions.Values)
            {
                var name = relationDefinition.Name;
                var targests = relationDefinition.Targets;
                // Definitions without targets are skipped, as are those whose targets all resolve
                // as absent.
                if (targests is null)
                    continue;
                foreach (var target in targests)
                {
                    if (!targetResolver(target).IsPresent)
                        continue;
                    shapeRelations.Add(new Relation<T, T>(name, new ReferenceManager<T, T>(name)));
                    break;
                }
            }
            return shapeRelations;
        }
    }
}
