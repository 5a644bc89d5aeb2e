using UnityEngine;

/*
Recieves fire upon entering fire trigger collider.
*/
public class FireLightable : MonoBehaviour {
	/// <summary>
	/// Only colliders tagged "Fire" pass on the message; having no OnFire receiver is not an error.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D other) {
		if(other.tag != "Fire") {
			return;
		}

		SendMessage("OnFire", other, SendMessageOptions.DontRequireReceiver);
	}
}
