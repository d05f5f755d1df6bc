/*
 * Writes shapes into a MessagePack packer in a fixed form for hashing. It writes an array header
 * with the count, then each shape's id, type, attributes and relations. Shapes are sorted by id so
 * that list order does not change the output, and null fields are written as empty values.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using MsgPack;
using BELBEDOR.Core.Dto.Serializer;

namespace BELBEDOR.Core.Dto.Hashing
{
    public class ShapeHasher
    {
        private readonly Packer _packer;
        private readonly RelationHasher _relationHasher;
        private readonly PropertyHasher _propertyHasher;
        
        public ShapeHasher(Packer packer, LocatorSerializer locatorSerializer)
        {
            _packer = Preconditions.CheckNotNull(packer, "Argument can't be null");
            _propertyHasher = new PropertyHasher(packer);
            _relationHasher = new RelationHasher(packer, locatorSerializer);
        }
        
        public void PackShapes(IList<Shape> shapes)
        {
            _packer.PackArrayHeader(shapes.Count);
            // Sorting by id gives the same bytes whatever order the list holds; for example, ids b
            // and a are packed as a then b.
            foreach (var shape in shapes.OrderBy(shape => shape.Id))
            {
                PackShape(shape);
            }
        }

        private void PackShape(Shape shape)
        {
            _packer.PackString(shape.Id ?? "")
                .PackString(shape.Type ?? "");
            _propertyHasher.Pack(MoreObjects.FirstNonNull<IDictionary<string, Value>>(shape.Attributes, ImmutableDictionary<string, Value>.Empty));
            _relationHasher.Pack(MoreObjects.FirstNonNull<IList<Relation>>(shape.Relations, ImmutableList<Relation>.Empty));
        }
    }
}
