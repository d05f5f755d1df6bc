namespace BELBEDOR.Core.Transport
{
	/// <summary>
	/// Does nothing before or after the operation.
	/// </summary>
	public class NoopHook : Hook
	{
		public void Before()
		{
		}

		public void After()
		{
		}
	}
}
