/*
 * Opens url through Application.OpenURL and finishes in the same frame. A null value is skipped,
 * but the action still finishes.
 */
namespace HutongGames.PlayMaker.Actions 
{
	using UnityEngine;

	[ActionCategory("Application")]
	[Tooltip("Opens a URL.")]
	public class OpenURL : FsmStateAction
	{
		[Tooltip("URL that will be opened")]
		public FsmString url;

		public override void Reset()
		{
			url = null;
		}

		public override void OnEnter()
		{
			if (url.Value != null)
			{
				Application.OpenURL(url.Value);
			}
			
			Finish();
		}

	}
}
