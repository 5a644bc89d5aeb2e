using UnityEngine;
using Xunit;

// The level light: its day and night, a scene's profile from the map, and where it stands.
public class LightingTests : EngineTest
{
	// The level light as the loader makes it, alone, and time run at a second a frame.
	static Lighting.LightController LevelLight()
	{
		GameObject lighting = (GameObject)Object.Instantiate(Prefabs.LevelLighting());
		Time.timeScale = 60f;
		return lighting.GetComponent<Lighting.LightController>();
	}

	[Fact]
	public void TheLevelLightRunsItsDayAndNightBlendingFromOneToTheOther()
	{
		Light light = LevelLight().GetComponent<Light>();
		Loop.Frames(590);
		Assert.Equal(1f, light.intensity);
		Loop.Frames(40);
		Assert.Equal(0.7f, light.intensity, 0.03f);
		Assert.Equal(0.7f, light.color.r, 0.03f);
		Assert.Equal(0.75f, light.color.g, 0.03f);
		Assert.Equal(0.95f, light.color.b, 0.03f);
		Loop.Frames(70);
		Assert.Equal(0.4f, light.intensity, 3);
		Loop.Frames(300);
		Assert.Equal(1f, light.intensity, 3);
	}

	// At 700 s, 200 s of the night are left: the day comes at 900 s, not after a whole night.
	[Fact]
	public void RejoiningTheCycleTakesUpItsTimeWhereTheClockIs()
	{
		Lighting.LightController controller = LevelLight();
		Light light = controller.GetComponent<Light>();
		Loop.Frames(650);
		controller.UpdateProfile("day");
		Loop.Frames(50);
		Assert.Equal(1f, light.intensity);
		controller.UpdateProfile("");
		Assert.Equal(0.4f, light.intensity);
		Loop.Frames(250);
		Assert.InRange(light.intensity, 0.8f, 1f);
	}

	// The second scene's map tile holds the night; the first's holds none. The light stands 3 above
	// the top of the scene's camera boundary.
	[Fact]
	public void AScenesProfileFromTheMapHoldsTheLightAndLeavingItTheCycleComesBack()
	{
		StartGame();
		Light light = GameObject.Find("_Shared/LevelLighting(Clone)").GetComponent<Light>();
		Assert.Equal(new Vector3(0f, 18f, 0f), light.transform.position);
		Assert.Equal(1f, light.intensity);

		Walk(new Vector3(17f, 1f, 0f), 1f);
		Assert.Equal(Scenes.Second, Application.loadedLevelName);
		Assert.Equal(0.4f, light.intensity);
		Assert.Equal(new Color(0.4f, 0.5f, 0.9f), light.color);
		Walk(new Vector3(-17f, 1f, 0f), -1f);
		Assert.Equal(Scenes.First, Application.loadedLevelName);
		Assert.Equal(1f, light.intensity);
	}
}
