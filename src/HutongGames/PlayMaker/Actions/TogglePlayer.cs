/*
 * Activates or deactivates the player GameObject found through PlayerAPI.current, then finishes in
 * the same frame.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions {
	[ActionCategory(ActionCategory.GameObject)]
	[Tooltip("Activates/deactivates the player")]
	public class TogglePlayer : FsmStateAction
	{

		/// <summary>
		/// Static, so the reference is shared by every TogglePlayer instance once it has been
		/// found.
		/// </summary>
		private static GameObject player;

		[RequiredField]
		[Tooltip("Check to activate, uncheck to deactivate Game Object.")]
		public FsmBool activate;



		public override void Reset()
		{
			activate = true;
		}

		public override void OnEnter()
		{
			// The lookup repeats only while the cached reference is null, which covers a player
			// object that has been destroyed.
			if (player == null) {
				player = PlayerAPI.current.gameObject;
			}

			if (player != null) {
				player.SetActive(activate.Value);
			}

			Finish();
		}
	}
}
