/*
 * Action whose only override is OnAwake, which logs a deprecation error and looks up a
 * CharacterAPI, falling back to CompanionApi.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

public class SeekTarget : BehaviorDesigner.Runtime.Tasks.Action {

	private float delay;
	[SerializeField] private float pollDelay = 0.3f;
	[SerializeField] private BehaviorDesigner.Runtime.SharedTransform target;
	[SerializeField] private float speed;
	[SerializeField] private float destinationThreshold = 3f;

	private CharacterAPI character;
	private CompanionApi companion;

	public override void OnAwake() {
		Debug.LogError("Deprecated, use new pathfinding library instead");
		character = transform.GetComponent<CharacterAPI>();

		if(character == null) {
			// The assignment requires CompanionApi to be assignable to CharacterAPI, so a
			// companion stands in as the character.
			character = transform.GetComponent<CompanionApi>();
		}
	}
}
