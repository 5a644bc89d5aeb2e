using Rewired;
using UnityEngine;
using Xunit;

// The player's moves through the level's objects, run by the frame loop.
public class PlayerTests : EngineTest
{
	// The stair rises 2 over 4 from x 4 to a landing; on it the player keeps 1.1 above its slope.
	[Fact]
	public void ThePlayerWalksUpAStairAndDownAgain()
	{
		StartGame();
		Prefabs.Stairs(new Vector3(4f, 0f, 0f), new Vector3(8f, 2f, 0f));
		Prefabs.Ground(4f).transform.position = new Vector3(10f, 1f, 0f);
		Transform player = PlayerAPI.current.transform;
		PlayerStairMonitor monitor = player.GetComponent<PlayerStairMonitor>();
		Player input = ReInput.players.GetPlayer(0);

		input.SetAxis("Horizontal", 1f);
		Loop.Frames(40);
		Assert.True(monitor.onStairs);
		Assert.Equal(1.1f + (player.position.x - 4f) / 2f, player.position.y, 2);
		Loop.Frames(40);
		Assert.False(monitor.onStairs);
		Assert.True(player.position.x > 10f);
		Assert.Equal(3f, player.position.y, 1);

		input.SetAxis("Horizontal", -1f);
		Loop.Frames(40);
		Assert.True(monitor.onStairs);
		Assert.Equal(1.1f + (player.position.x - 4f) / 2f, player.position.y, 2);
		Loop.Frames(40);
		input.SetAxis("Horizontal", 0f);
		Assert.False(monitor.onStairs);
		Assert.True(player.position.x < 2f);
		Assert.Equal(1f, player.position.y, 2);
	}
}
