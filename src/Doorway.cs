/*
 * Moves the player to another scene when they touch this trigger. Before asking the shared loader
 * to load the next scene, it writes to the shared map object: the exit direction, the player's
 * offset from the doorway, the player's velocity and the target ids. The destination is the
 * current map tile's entry for this direction, or targetLocationId when the direction is custom.
 * After firing, the doorway deactivates its GameObject and sets disabled, so a repeat trigger only
 * logs a warning.
 */
using UnityEngine;

public class Doorway : MonoBehaviour
{

    /// <summary>
    /// Static, so every doorway shares one map and one loader. They are filled by whichever Start
    /// first finds them missing, and LoadScene needs both.
    /// </summary>
    static MapApi map;
    static SceneLoader loader;

    public DoorwayDirection direction;
    public DoorwayType directionType;

    [Tooltip("Scene ID used for manually calling doorways. Custom doorway direction must be selected for usage")]
    public string customSceneId;

    [Tooltip("ID of the location you wish to transport to (same as scene name)"), SerializeField] string targetLocationId;

    [Tooltip("Specialized ID assigned to an item on the map"), SerializeField] string targetSceneId;

    bool disabled;

    void Awake()
    {
        // The sprite stays visible outside play mode and is hidden only in a running game.
        if(Application.isPlaying)
        {
            SpriteRenderer spr = gameObject.GetComponent<SpriteRenderer>();

            if(spr) spr.enabled = false;
        }
    }

    void Start()
    {
        // Once an earlier doorway has set both references, the scene lookups are skipped.
        if (map && loader) return;

        map = GameObject.Find("_Shared/Map(Clone)").GetComponent<MapApi>();
        loader = GameObject.Find("_Loader").GetComponent<SceneLoader>();
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if(disabled)
        {
            Debug.LogWarning("Door should be currently firing, cannot fire again.");
            return;
        }

        if (directionType == DoorwayType.exit) return;

        GameObject target = collision.gameObject;

        if (target.tag == "Player") LoadScene();
    }

    public void LoadScene(bool isDoorway = false)
    {
        GameObject player = GameObjectExt.FindClone("_Shared/Player");
        string dir = direction.ToString();

        MapTile curScene = map.GetCurrentScene();
        // A custom doorway reads no tile entry, so doorDir stays null and the checks below are
        // skipped for it.
        MapTileDirection doorDir = direction != DoorwayDirection.custom ? curScene.direction[dir] : null;

        // Set previous scene info for fade in purposes
        map.isDoorway = isDoorway;
        map.prevDirection = dir;
        map.prevRelPosition = new Vector3(0, 0, 0);
        map.prevRelPosition.x = player.transform.position.x - transform.position.x;
        // Adds half the collider's height. Example: player y 3, doorway y 2, collider height 4
        // gives 1 + 2 = 3.
        map.prevRelPosition.y = (player.transform.position.y - transform.position.y) + transform.collider2D.bounds.size.y / 2;

        // Set target location id for spawn purposes
        map.targetLocationId = targetLocationId;
        map.targetSceneId = targetSceneId;

        // Set current player settings
        map.prevVelocity = player.rigidbody2D.velocity;

        // These checks return before the object is deactivated and before disabled is set, so a
        // failed doorway can fire again.
        if(direction != DoorwayDirection.custom)
        {
            // Check to ensure scene is active and doorway direction is set
            if (!doorDir.on)
            {
                Debug.LogError("Map direction is disabled on doorway");
                return;
            }

            if (doorDir.scene == null)
            {
                Debug.LogError("Scene data is missing on doorway");
                return;
            }
        }

        // Disable collider temporarily
        gameObject.SetActive(false);

        string sceneName;

        if (direction == DoorwayDirection.custom)
        {
            sceneName = targetLocationId;
        }
        else
        {
            sceneName = doorDir.scene;
        }

        disabled = true;

        loader.LoadScene(sceneName);
    }

}
