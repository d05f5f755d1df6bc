/*
 * Wires the V5 mapper graph by hand. The item mapper gets a list mapper over the shape mapper. The
 * shape mapper gets a string-map mapper over ValueProtoMapper for attributes, plus a list mapper
 * over the relation mapper, which in turn holds the address mapper. Each Create call builds new
 * instances of every mapper in the graph.
 */
using System.Collections.Generic;
using BELBEDOR.Core.Dto.Builders;
using BELBEDOR.Grpc.Service;

namespace BELBEDOR.Core.Dto.Mapper.V5
{
    public static class MapperV5Factory
    {
        public static ItemProtoV5Mapper Create()
        {
            return new ItemProtoV5Mapper(CreateShapeListMapper());
        }

        private static ProtoMapperWithBuilder<IList<Shape>, IList<ShapeBuilder>, IList<ShapeProtoV5>> CreateShapeListMapper()
        {
            return new ListProtoMapper<Shape, ShapeBuilder, ShapeProtoV5>(CreateShapeMapper());
        }

        private static ProtoMapperWithBuilder<Shape, ShapeBuilder, ShapeProtoV5> CreateShapeMapper()
        {
            return new ShapeProtoV5Mapper(CreateValueMapMapper(), CreateRelationListMapper());
        }

        private static ProtoMapperWithBuilder<IList<Relation>, IList<RelationBuilder>, IList<RelationProtoV5>> CreateRelationListMapper()
        {
            return new ListProtoMapper<Relation, RelationBuilder, RelationProtoV5>(CreateRelationMapper());
        }

        private static RelationProtoV5Mapper CreateRelationMapper()
        {
            return new RelationProtoV5Mapper(new AddressProtoV5Mapper());
        }

        /// <summary>
        /// In V5, attributes travel as a string-keyed map of ValueMessage.
        /// </summary>
        private static ProtoMapper<IDictionary<string, Value>, IDictionary<string, ValueMessage>> CreateValueMapMapper()
        {
            return new StringMapProtoMapper<Value, ValueMessage>(new ValueProtoMapper());
        }
    }
}
