/*
 * Wires the V6 mapper graph: the item mapper sits over a list mapper of shape mappers. Each shape
 * mapper holds a PropertyMessageMapper over ValueProtoMapper for attributes, plus a list mapper
 * over one relation mapper with its own AddressProtoV6Mapper. Each Create call builds a fresh
 * graph.
 */
using BELBEDOR.Core.Dto.Builders;
using BELBEDOR.Grpc.Service;

namespace BELBEDOR.Core.Dto.Mapper.V6
{
    public static class MapperV6Factory
    {
        public static ItemProtoV6Mapper Create()
        {
            return new ItemProtoV6Mapper(CreateShapeListMapper());
        }

        private static ListProtoMapper<Shape, ShapeBuilder, ShapeProtoV6> CreateShapeListMapper()
        {
            return new ListProtoMapper<Shape, ShapeBuilder, ShapeProtoV6>(CreateShapeMapper());
        }

        private static ProtoMapperWithBuilder<Shape, ShapeBuilder, ShapeProtoV6> CreateShapeMapper()
        {
            return new ShapeProtoV6Mapper(CreatePropertyMessageMapper(), CreateRelationListMapper());
        }

        private static PropertyMessageMapper CreatePropertyMessageMapper()
        {
            // V6 sends attributes as a list of named PropertyMessage entries instead of V5's
            // string map.
            return new PropertyMessageMapper(new ValueProtoMapper());
        }

        private static ListProtoMapper<Relation, RelationBuilder, RelationProtoV6> CreateRelationListMapper()
        {
            return new ListProtoMapper<Relation, RelationBuilder, RelationProtoV6>(new RelationProtoV6Mapper(createAddressMapper()));
        }

        private static ProtoMapper<Address, AddressProtoV6> createAddressMapper()
        {
            return new AddressProtoV6Mapper();
        }
    }
}
