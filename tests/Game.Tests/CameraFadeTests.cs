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

		fade.FadeOut(() => calls++);
		Loop.Frames(10);
		Assert.Equal(0, calls);
		Loop.Frames(30);
		Assert.Equal(1, calls);
		Assert.True(fader.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Faded"));

		fade.FadeOut(() => calls++);
		Assert.Equal(2, calls);
		Loop.Frames(40);
		Assert.Equal(2, calls);
	}
}
