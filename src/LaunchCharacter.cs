/*
 * Launches the player by a fixed force when they press Interact inside this trigger. The prompt is
 * shown on entry and hidden on exit or launch. After a launch, input is ignored until the player
 * leaves the trigger and enters it again.
 */
using UnityEngine;
using Rewired;

public class LaunchCharacter : MonoBehaviour {
    [SerializeField]
    private Vector2 launchVelocity;

    private GameObject player;
    private InteractKey interact;
    private Animator anim;
    private Player p;
    private bool monitorInput;

    private void Awake() {
        p = ReInput.players.GetPlayer(0);
        // Scales x by the object's scale so a mirrored launcher pushes the other way: (4, 6) with
        // scale -1 becomes (-4, 6).
        launchVelocity = new Vector2(launchVelocity.x * transform.localScale.x, launchVelocity.y);
    }

    private void Start() {
        // Falls back to the name Unity gives an instantiated prefab.
        player = GameObject.Find("_Shared/Player");
        if (player == null) {
            player = GameObject.Find("_Shared/Player(Clone)");
        }

        interact = transform.Find("InteractKey").GetComponent<InteractKey>();
    }

    private void OnTriggerEnter2D(Collider2D other) {
        if (other.tag != "Player") {
            return;
        }

        monitorInput = true;
        interact.OnShow();
    }

    private void OnTriggerExit2D(Collider2D other) {
        if (other.tag != "Player") {
            return;
        }
        monitorInput = false;
        interact.OnHide();
    }

    private void Update() {
        if (!monitorInput) {
            return;
        }

        if (!p.GetButtonDown("Interact")) {
            return;
        }

        interact.OnHide();
        monitorInput = false;
        // Applied as a force, not a velocity, so the resulting speed depends on the player's mass.
        player.rigidbody2D.AddForce(launchVelocity);
    }
}
