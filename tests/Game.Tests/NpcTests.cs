using UnityEngine;
using Xunit;

// The enemies' trees on the frame loop: what they see, how they move.
public class NpcTests : EngineTest
{
	[Fact]
	public void AnEnemyBreaksOffItsWanderForThePlayerItSeesAndItsChaseWhenItLosesThem()
	{
		StartGame();
		Rigidbody2D enemy = Prefabs.Enemy("Grat", new Vector3(15f, 0.5f, 0f)).GetComponent<Rigidbody2D>();
		Transform player = PlayerAPI.current.transform;

		Loop.Frames(30);
		Assert.Equal(1f, Mathf.Abs(enemy.velocity.x));
		player.position = enemy.transform.position + new Vector3(-5f, 0.5f, 0f);
		Loop.Frames(5);
		Assert.Equal(-2f, enemy.velocity.x);
		player.position = new Vector3(-10f, 1f, 0f);
		Loop.Frames(5);
		Assert.Equal(1f, Mathf.Abs(enemy.velocity.x));
	}
}
