/*
 * Converts an attribute dictionary to and from a list of PropertyMessage entries. Each entry pairs
 * a name with a value mapped by the injected value mapper.
 */
using System.Collections.Generic;
using System.Linq;
using BELBEDOR.Grpc.Service;

namespace BELBEDOR.Core.Dto.Mapper.V6
{
    public class PropertyMessageMapper : ProtoMapper<IDictionary<string, Value>, IList<PropertyMessage>>
    {
        private readonly ProtoMapper<Value, ValueMessage> _valueMapper;

        public PropertyMessageMapper(ProtoMapper<Value, ValueMessage> valueMapper)
        {
            _valueMapper = Preconditions.CheckNotNull(valueMapper, "Argument can't be null");
        }

        public IDictionary<string, Value> MapProtoToDto(IList<PropertyMessage> proto)
        {
            // ToDictionary throws ArgumentException when two messages share a Name, and an empty
            // list gives an empty dictionary.
            return proto.ToDictionary(x => x.Name, x => _valueMapper.MapProtoToDto(x.Value));
        }

        public IList<PropertyMessage> MapDtoToProto(IDictionary<string, Value> dto)
        {
            // The list follows the dictionary's enumeration order; nothing is sorted here.
            return dto.Select(x => createPropertyMessage(x.Key, x.Value)).ToList();
        }

        private PropertyMessage createPropertyMessage(string key, Value value)
        {
            return new PropertyMessage
            {
                Name = key,
                Value = _valueMapper.MapDtoToProto(value)
            };
        }
    }
}
