/*
 * A pair of callbacks, Before and After, that take no arguments and return nothing.
 */
namespace BELBEDOR.Core.Transport
{
	public interface Hook
	{
		void Before();

		void After();
	}
}
