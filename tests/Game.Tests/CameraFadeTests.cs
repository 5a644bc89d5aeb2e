/*
 * Checks CameraFade's fade-out callback and the CameraFader action's states by running frames and
 * reading the call count, the animator state and the FSM state.
 */
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Xunit;

public class CameraFadeTests : EngineTest
{
	[Fact]
	public void FadeOutRunsItsCallbackOnceWhenTheClipEndsAndAtOnceWhenAlreadyFaded()
	{
		GameObject fader = (GameObject)Object.Instantiate(Prefabs.Fader());
		CameraFade fade = fader.GetComponent<CameraFade>();
		Loop.Frames(40);
		int calls = 0;

		// The callback waits for the fade clip to finish: none after 10 frames, one after 40.
		fade.FadeOut(() => calls++);
		Loop.Frames(10);
		Assert.Equal(0, calls);
		Loop.Frames(30);
		Assert.Equal(1, calls);
		Assert.True(fader.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Faded"));

		// When the screen is already faded, the callback runs inside FadeOut itself, and no later
		// frame runs it again.
		fade.FadeOut(() => calls++);
		Assert.Equal(2, calls);
		Loop.Frames(40);
		Assert.Equal(2, calls);
	}

	[Fact]
	public void AFadeStateEnteredAgainFadesAgainBeforeItsEvent()
	{
		StartGame();
		Loop.Frames(40);
		PlayMakerFSM fsm = new GameObject("Fades").AddComponent<PlayMakerFSM>();
		fsm.Fsm.AddState("Out", new CameraFader { fadeType = FadeType.fadeOut, finishEvent = new HutongGames.PlayMaker.FsmEvent("DARK") }).AddTransition("DARK", "In");
		fsm.Fsm.AddState("In", new CameraFader { fadeType = FadeType.fadeIn, finishEvent = new HutongGames.PlayMaker.FsmEvent("CLEAR") }).AddTransition("CLEAR", "Hold");
		fsm.Fsm.AddState("Hold").AddTransition("AGAIN", "Out");
		Loop.Frames(70);
		Assert.Equal("Hold", fsm.Fsm.ActiveStateName);

		// Entering Out again must fade again. After 10 frames it is still fading, not already
		// moved on by DARK.
		fsm.SendEvent("AGAIN");
		Loop.Frames(10);
		Assert.Equal("Out", fsm.Fsm.ActiveStateName);
		Loop.Frames(60);
		Assert.Equal("Hold", fsm.Fsm.ActiveStateName);
	}
}
