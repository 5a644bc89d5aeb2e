// Stand-in for PlayMaker's PlayMakerFSM: the component that owns and runs an Fsm. The FSM starts
// at its start state in Start, its actions update in Update; disabling stops it and enabling it
// again restarts it at the start state. FsmList holds the enabled FSMs of the scene.
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
	static readonly List<PlayMakerFSM> fsmList = new List<PlayMakerFSM>();

	[SerializeField] Fsm fsm = new Fsm();

	public static List<PlayMakerFSM> FsmList {
		get { return fsmList.FindAll(f => f != null && f.isActiveAndEnabled); }
	}

	public Fsm Fsm {
		get { return fsm; }
	}

	public string FsmName {
		get { return fsm.Name; }
		set { fsm.Name = value; }
	}

	public FsmVariables FsmVariables {
		get { return fsm.Variables; }
	}

	void Awake()
	{
		fsm.Init(this);
	}

	void OnEnable()
	{
		fsmList.Add(this);
		if (fsm.Started) {
			fsm.Start();
		}
	}

	void Start()
	{
		fsm.Start();
	}

	void Update()
	{
		fsm.Update();
	}

	void OnDisable()
	{
		fsmList.Remove(this);
		fsm.Stop();
	}

	public void SendEvent(string eventName)
	{
		fsm.Event(eventName);
	}

	// Restarts a running FSM at its start state.
	public void Reset()
	{
		if (fsm.Running) {
			fsm.Stop();
			fsm.Start();
		}
	}
}
