/*
 * Readiness results; READY is first, so it is the enum's default value.
 */
namespace BELBEDOR.Core.Transport
{
	public enum ReadyStatus
	{
		READY, UNREADY
	}
}
