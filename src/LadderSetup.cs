using UnityEngine;
using BehaviorDesigner.Runtime;
using Rewired;

[RequireComponent(typeof(BoxCollider2D))]
public class LadderSetup : MonoBehaviour {
    private PlayerAPI player;
    private Behavior playerControls;

    private Player p;

    [SerializeField]
    [Tooltip("DO NOT EDIT unless you want the ladder to rebuild itself at runtime")]
    private bool built;
    private bool disabled;
    [Tooltip("Repeats vertically when the ladder is built")]
    [SerializeField]
    private GameObject repeatPrefab;

    private Vector2 topLeft, bottomRight;

    private void Awake() {
        p = ReInput.players.GetPlayer(0);

        if (!built) {
            Build();
        }

        topLeft     = new Vector2(collider2D.bounds.min.x, collider2D.bounds.max.y);
        bottomRight = new Vector2(collider2D.bounds.max.x, collider2D.bounds.min.y);
    }

    private void Start() {
        player         = PlayerAPI.current;
        playerControls = player.GetComponent<Behavior>();
    }

    public void Build() {
        Transform found = transform.Find("RepeatGraphics");
        if (found != null) {
            DestroyImmediate(found.gameObject);
        }

        // Parent for repeat ladder graphics
        GameObject holder = new GameObject();
        holder.name = "RepeatGraphics";
        holder.transform.parent = transform;
        holder.transform.localPosition = Vector3.zero;

        int lim = Mathf.RoundToInt(collider2D.bounds.size.y) + 1;
        repeatPrefab.SetActive(true);
        Vector2 gfxSize = repeatPrefab.GetComponent<SpriteRenderer>().sprite.bounds.size;
        
        // Adjust collider according to bounds of repeat graphic
        var thisCollider = GetComponent<BoxCollider2D>();
        thisCollider.size = new Vector3(thisCollider.size.x, (lim * gfxSize.y) - 1.0f);
        thisCollider.center = Vector3.zero;

        // Start point for ladder repeat at the top
        Vector3 start = new Vector3(transform.position.x, collider2D.bounds.max.y, 0.0f);
        // Skip 0 because that is the start, ladder height will always 1 more than the limit
        for (int i=1; i<lim; i++) {
            GameObject r = Instantiate(repeatPrefab) as GameObject;
            r.transform.position = start - new Vector3(0.0f, gfxSize.y, 0.0f) * i;
            r.transform.parent = holder.transform;
        }

        repeatPrefab.SetActive(false);
        GetComponent<SnapToGrid>().Snap2D();
        built = true;
    }

    private void OnTriggerStay2D(Collider2D other) {
        if (disabled) {
            return;
        }

        if (other.tag == "Player") {
            AddPlayer();
            disabled = true;
        }
    }

    private void Update() {
        if (!disabled) {
            return;
        }

        if (player.grounded && !player.rigidbody2D.isKinematic && !p.GetButton("Jump")) {
            disabled = false;
        }
    }

    public void RemovePlayer() {
        SharedTransform climbVar = playerControls.GetVariable("climbing") as SharedTransform;
        climbVar.Value = null;
    }

    // When setting playerControls.GetVariable you'll get the shared variable back
    // The value on this shared variable gets get/set in the playerControls behavior tree
    // Note: Do not give into temptation and separate the get/set, or specify return type below
    public void AddPlayer() {
        SharedTransform climbVar = playerControls.GetVariable("climbing") as SharedTransform;
        if (climbVar.Value == null) {
            climbVar.Value = transform;
        }
    }
}
