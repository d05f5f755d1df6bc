/*
 * Two mapping contracts between DTOs and proto messages: one maps a proto to a DTO builder, the
 * other maps it straight to a DTO.
 */
namespace BELBEDOR.Core.Dto.Mapper
{
	public interface ProtoMapperWithBuilder<in Dto, out Builder, Proto>
	{
		Builder MapProtoToDtoBuilder(Proto proto);

		Proto MapDtoToProto(Dto dto);
	}

	public interface ProtoMapper<Dto, Proto>
	{
		Dto MapProtoToDto(Proto proto);

		Proto MapDtoToProto(Dto dto);
	}
}
