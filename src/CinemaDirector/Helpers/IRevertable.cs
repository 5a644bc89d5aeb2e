namespace CinemaDirector.Helpers
{
	/// <summary>
	/// Interface for objects that must revert back to their initial state after Cutscene playback. For example, moving a Transform during the cutscene.
	/// </summary>
	internal interface IRevertable
	{
		/// <summary>
		/// RevertMode for the Cutscene while in the Editor
		/// </summary>
		RevertMode EditorRevertMode { get; set; }

		/// <summary>
		/// RevertMode for the Cutscene while in the Player.
		/// </summary>
		RevertMode RuntimeRevertMode { get; set; }

		/// <summary>
		/// Cache the state of the object so that it can be reverted later.
		/// </summary>
		RevertInfo[] CacheState();
	}
}
