/*
 * A RelationResolver that supplies nothing: GetRelations and Resolve both return an empty
 * immutable list whatever shape, item or definitions they get, so only relations declared on the
 * shape itself remain.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using BELBEDOR.Core.Shape.Dto;

namespace BELBEDOR.Core.Shape.Dynamic {

    internal class NoopRelationResolver<S>: RelationResolver<S> {

        public IList<IRelation<S> > GetRelations(ShapeId shape, S item) {
            return ImmutableList<IRelation<S> >.Empty;
        }

        public IList<IRelation<S> > Resolve(ShapeId shape, IDictionary<string, RelationDefinition> relationDefinitions, TargetResolver targetResolver) {
            return ImmutableList<IRelation<S> >.Empty;
        }
    }
}
