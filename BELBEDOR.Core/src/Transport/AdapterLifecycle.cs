namespace BELBEDOR.Core.Transport
{
	/// <summary>
	/// Adapter lifecycle.
	///
	/// Defines flow steps for the Transport.Worker.
	/// </summary>
	public enum AdapterLifecycle
	{
		/// <summary>
		/// Before refresh
		/// </summary>
		BEFORE_REFRESH,

		/// <summary>
		/// Before publish
		/// </summary>
		BEFORE_PUBLISH,

		/// <summary>
		/// Before synchronize
		/// </summary>
		BEFORE_SYNC,

		/// <summary>
		/// Staging of a synchronize
		/// </summary>
		STAGING,

		/// <summary>
		/// No particular step
		/// </summary>
		NONE
	}
}
