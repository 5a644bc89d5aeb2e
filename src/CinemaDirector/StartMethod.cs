namespace CinemaDirector
{
	/// <summary>
	/// Determines how the cutscene will be started.
	/// </summary>
	public enum StartMethod
	{
		/// <summary>
		/// The cutscene will start on Start, or when Play() is called.
		/// </summary>
		OnStart,
		/// <summary>
		/// The cutscene will start on triggered by code, or when Play() is called.
		/// </summary>
		OnTrigger,
		/// <summary>
		/// The cutscene will not start on Start, you must call Play()
		/// </summary>
		None
	}
}
