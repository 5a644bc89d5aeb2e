/*
 * Forwards OnSwitchEnter and OnSwitchExit messages to the assigned FSM as events with those names.
 */
using UnityEngine;

public class PlayMakerSwitchMonitor : MonoBehaviour 
{
	[SerializeField]
	PlayMakerFSM switchTarget;

	void OnSwitchEnter()
	{
		this.switchTarget.Fsm.Event("OnSwitchEnter");
	}

	void OnSwitchExit()
	{
		this.switchTarget.Fsm.Event("OnSwitchExit");
	}
	
}
