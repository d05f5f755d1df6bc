/*
 * Lists the three lifecycle variant kinds: CLAZZ, MODEL and MAPPING.
 */
namespace BELBEDOR.Core.Domain.Lifecycle
{
	public enum VariantType
	{
		CLAZZ,
		MODEL,
		MAPPING
	}
}
