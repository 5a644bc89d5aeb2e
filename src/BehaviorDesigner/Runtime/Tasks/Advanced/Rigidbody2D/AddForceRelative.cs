using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Advanced.Rigidbody2D
{
	/// <summary>
	/// Applies force relative to the character API
	/// Use reverseX to flip the adding force back and forth rather than assume it's trying to move forward or backwards
	/// </summary>
	[TaskDescription("Applies a force to the Rigidbody2D relative to a unit. Returns Success."), TaskCategory("Advanced/Rigidbody2D")]
	public class AddForceRelative : Action
	{
		[Tooltip("The GameObject that the task operates on. If null the task GameObject is used.")]
		public SharedGameObject targetGameObject;
		[Tooltip("The amount of force to apply")]
		public SharedVector2 force;

		[SerializeField, Tooltip("CharacterAPI component. If null will auto pull from self")]
		private CharacterAPI charApi;

		[Tooltip("Apply force in the opposite direction")]
		[SerializeField]
		private bool reverseX;
	
		// cache the rigidbody2D component
		private UnityEngine.Rigidbody2D targetRigidbody2D;
	
		public override void OnAwake()
		{
			var currentGameObject = GetDefaultGameObject(targetGameObject.Value);
			targetRigidbody2D = currentGameObject.GetComponent<UnityEngine.Rigidbody2D>();

			if (charApi == null)
				charApi = currentGameObject.GetComponent<CharacterAPI>();

			if (targetRigidbody2D == null)
			{
				Debug.LogWarning("Rigidbody2D is null");
			}
		}
	
		public override TaskStatus OnUpdate()
		{
			Vector2 newForce = new Vector2(force.Value.x, force.Value.y);

			// Force x follows facing; with force (10, 0) facing left the push is (-10, 0), and
			// reverseX inverts that.
			if (!reverseX)
				newForce.x = charApi.facingRight ? force.Value.x : force.Value.x * -1;
			else
				newForce.x = charApi.facingRight ? force.Value.x * -1 : force.Value.x;

			// Applied once per tick as a continuous force.
			targetRigidbody2D.AddForce(newForce);
			return TaskStatus.Success;
		}
	
		public override void OnReset()
		{
			targetGameObject = null;
			// Assigns through the implicit conversion to a shared Vector2.
			force = Vector2.zero;
		}
	}
}
