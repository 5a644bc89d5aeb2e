// Stand-in for PlayMaker's PlayMakerFSM: the component that owns and runs an Fsm. The FSM starts
// at its start state in Start, its actions update in Update; disabling stops it and enabling it
// again restarts it at the start state. FsmList holds the enabled FSMs of the scene. The object's
// 2D trigger and collision messages reach the FSM as the system events PlayMaker sends for them.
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

	void OnTriggerEnter2D(Collider2D other)
	{
		fsm.Trigger2D(Trigger2DType.OnTriggerEnter2D, other, "TRIGGER ENTER 2D");
	}

	void OnTriggerStay2D(Collider2D other)
	{
		fsm.Trigger2D(Trigger2DType.OnTriggerStay2D, other, "TRIGGER STAY 2D");
	}

	void OnTriggerExit2D(Collider2D other)
	{
		fsm.Trigger2D(Trigger2DType.OnTriggerExit2D, other, "TRIGGER EXIT 2D");
	}

	void OnCollisionEnter2D(Collision2D collision)
	{
		fsm.Event("COLLISION ENTER 2D");
	}

	void OnCollisionStay2D(Collision2D collision)
	{
		fsm.Event("COLLISION STAY 2D");
	}

	void OnCollisionExit2D(Collision2D collision)
	{
		fsm.Event("COLLISION EXIT 2D");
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
