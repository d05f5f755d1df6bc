/*
 * A ShapeResolver that supplies nothing: GetShapes and Resolve both return an empty immutable
 * list, and Matches answers false for any list of shape ids.
 */
using BELBEDOR.Core.Shape.Dto;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace BELBEDOR.Core.Shape.Dynamic {
    internal class NoopShapeResolver<T>: ShapeResolver<T> {

        public IList<Shape<T>> GetShapes(T item) {
            return ImmutableList<Shape<T>>.Empty;
        }

        public IList<Shape<T>> Resolve(IDictionary<string, ShapeDefinition> shapeDefinitionsByName) {
            return ImmutableList<Shape<T>>.Empty;
        }

        public bool Matches(IList<string> shapeIds) {
            return false;
        }
    }
}
