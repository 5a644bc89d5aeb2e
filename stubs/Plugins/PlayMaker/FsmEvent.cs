// Stand-in for PlayMaker's FsmEvent and FsmEventTarget: an event is its name (transitions match
// by name); a target says which FSMs an action's event goes to.
using System;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	[Serializable]
	public class FsmEvent
	{
		static readonly FsmEvent finished = new FsmEvent("FINISHED");

		[SerializeField] string name;

		public FsmEvent(string name)
		{
			this.name = name;
		}

		public string Name {
			get { return name; }
		}

		// Sent by a state when all of its actions have finished.
		public static FsmEvent Finished {
			get { return finished; }
		}
	}

	[Serializable]
	public class FsmEventTarget
	{
		public enum EventTarget
		{
			Self,
			GameObject,
			BroadcastAll
		}

		public EventTarget target;
		// The object whose FSMs get the event, for EventTarget.GameObject.
		public FsmOwnerDefault gameObject = new FsmOwnerDefault();
	}
}
