using System;
using BELBEDOR.Grpc.Service;

namespace BELBEDOR.Core.Dto.Mapper
{
	/// <summary>
	/// Copies a value to and from its wire message. The format goes by name, so the numbering of
	/// the two enums does not matter; a wire format unknown here reads as Unrecognized. The
	/// action is not sent.
	/// </summary>
	public class ValueProtoMapper : ProtoMapper<Value, ValueMessage>
	{
		public Value MapProtoToDto(ValueMessage proto)
		{
			ValueFormat format;
			if (!Enum.TryParse(proto.Format.ToString(), out format) || !Enum.IsDefined(typeof(ValueFormat), format))
			{
				format = ValueFormat.Unrecognized;
			}

			return new Value
			{
				Format = format,
				Type = proto.Type,
				Plain = proto.Value
			};
		}

		public ValueMessage MapDtoToProto(Value dto)
		{
			return new ValueMessage
			{
				Format = (Grpc.Service.ValueFormat)Enum.Parse(typeof(Grpc.Service.ValueFormat), dto.Format.ToString()),
				Type = dto.Type,
				Value = dto.Plain
			};
		}
	}
}
