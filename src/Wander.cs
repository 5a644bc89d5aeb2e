using UnityEngine;

/// <summary>
/// Walks back and forth around character.origin, turning at the wander limits or on hitting a wall.
/// </summary>
public class Wander : BehaviorDesigner.Runtime.Tasks.Action {
	CharacterAPI character;
    [SerializeField] float speed = 5f;
    [SerializeField]
    [Tooltip("How far to wander from the origin point? Value of 0 will disable the wander distance")]
    float wanderDistance = 3f;

	public override void OnAwake()
	{
		if(character == null) {
			character = transform.GetComponent<CharacterAPI>();
		}
	}

	public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
	{
		int faceDir = character.Direction();

		// The wall check runs before the limit check, which then sees the new facing, so a wall at
		// the limit turns it away once.
		if(character.wall) {
			faceDir = character.SetFlip();
		}

		// Wander move sequence
		if(wanderDistance != 0) {
			// The facing check stops it flipping again every frame while it is still past the
			// limit and already turned back.
			if(transform.position.x > character.origin.x + wanderDistance && faceDir == 1) {
				faceDir = character.SetFlip();
			} else if(transform.position.x < character.origin.x - wanderDistance && faceDir == -1) {
				faceDir = character.SetFlip();
			}
		}
		
		// Only x is set, so gravity and falling keep their own vertical velocity.
		transform.rigidbody2D.velocity = new Vector2(speed * faceDir, transform.rigidbody2D.velocity.y);
		return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
	}
}
