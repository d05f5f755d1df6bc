using System.Collections.Generic;
using System.Linq;

namespace BELBEDOR.Core.Dto.Mapper
{
	/// <summary>
	/// Maps the values of a string-keyed map with the given mapper; the keys are kept as they are.
	/// </summary>
	public class StringMapProtoMapper<A, B> : ProtoMapper<IDictionary<string, A>, IDictionary<string, B>>
	{
		private readonly ProtoMapper<A, B> _mapper;

		public StringMapProtoMapper(ProtoMapper<A, B> mapper)
		{
			_mapper = Preconditions.CheckNotNull(mapper, "Argument can't be null");
		}

		public IDictionary<string, A> MapProtoToDto(IDictionary<string, B> proto)
		{
			return proto.ToDictionary(x => x.Key, x => _mapper.MapProtoToDto(x.Value));
		}

		public IDictionary<string, B> MapDtoToProto(IDictionary<string, A> dto)
		{
			return dto.ToDictionary(x => x.Key, x => _mapper.MapDtoToProto(x.Value));
		}
	}
}
