namespace BELBEDOR.Core.Types
{
	public static class IntentExtensions
	{
		/// <summary>
		/// True for the full and the partial sync.
		/// </summary>
		public static bool IsSync(this Intent intent)
		{
			return intent == Intent.FULL_SYNC || intent == Intent.PARTIAL_SYNC;
		}
	}
}
