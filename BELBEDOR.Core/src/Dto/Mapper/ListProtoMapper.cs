using System.Collections.Generic;
using System.Linq;

namespace BELBEDOR.Core.Dto.Mapper
{
	/// <summary>
	/// Maps a list element by element with the given mapper, keeping the order.
	/// </summary>
	public class ListProtoMapper<D, B, P> : ProtoMapperWithBuilder<IList<D>, IList<B>, IList<P>>
	{
		private readonly ProtoMapperWithBuilder<D, B, P> _mapper;

		public ListProtoMapper(ProtoMapperWithBuilder<D, B, P> mapper)
		{
			_mapper = Preconditions.CheckNotNull(mapper, "Argument can't be null");
		}

		public IList<B> MapProtoToDtoBuilder(IList<P> proto)
		{
			return proto.Select(_mapper.MapProtoToDtoBuilder).ToList();
		}

		public IList<P> MapDtoToProto(IList<D> dto)
		{
			return dto.Select(_mapper.MapDtoToProto).ToList();
		}
	}
}
