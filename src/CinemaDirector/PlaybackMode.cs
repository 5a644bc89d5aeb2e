namespace CinemaDirector
{
	/// <summary>
	/// Determines whether or not Actions in a cutscene should execute in the Editor or in the Player and if it should execute while the editor is open or closed.
	/// </summary>
	public enum PlaybackMode
	{
		/// <summary>
		/// All Actions will not execute, ever. Generally for debugging purposes.
		/// </summary>
		Disabled,
		/// <summary>
		/// All Actions will only execute in play, no real surprises.
		/// </summary>
		Runtime,
		/// <summary>
		/// All Actions will execute in the editor, whether playing or not.
		/// </summary>
		EditMode,
		/// <summary>
		/// All Actions will execute in EditMode and Runtime.
		/// </summary>
		RuntimeAndEdit
	}
}
