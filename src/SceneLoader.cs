using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Companion;

public class SceneLoader : MonoBehaviour {
	public static SceneLoader current;
	private GameObject map;
	private CameraFade fadeAPI;
	private MapApi mapApi;
	public bool debug = true;
	[HideInInspector] public bool loaded = false;
	[HideInInspector] public EZParallaxOverride sceneParallax;
	[SerializeField] [Tooltip("Resources loaded only the first time this object is created in a scene")] private List<GameObject> initResources;

	//Root objects that should never be enabled in a child scene
	private Hashtable blacklist = new Hashtable { 
		{ "_Shared", "true" },
		{ "_MainCamera(Clone)", "true" },
		{ "_Loader", "true" },
		{ "Behavior Manager", "true" },
		{ "GA_Controller", "true" },
		{ "GA_SystemTracker", "true" }
	};

	//Opposite doorways are used for scene transfers
	private Hashtable doorOpposite = new Hashtable {
		{ "north", "south" },
		{ "west", "east" },
		{ "east", "west" },
		{ "south", "north" }
	};

	/// <summary>
	/// Only the first loader in a session builds the shared root; later scenes that carry their own
	/// loader destroy it at once.
	/// </summary>
	void Awake () {
		//Do not load a second shared object
		if (GameObject.Find("_Shared")) {
			// DestroyImmediate rather than Destroy, so the duplicate is gone before any other
			// Awake can find it.
			DestroyImmediate(gameObject);
			return;
		}
		current = this;

		//Create shared object
		GameObject sharedRoot = new GameObject("_Shared");

		//Move behavior manager to shared
		Transform behaviorManager = transform.Find("Behavior Manager");
		behaviorManager.gameObject.SetActive(true);
		// Unparented so it stays a root object, which the blacklist keeps out of scene cataloguing
		// and destruction.
		behaviorManager.parent = null;

		// Init resources are loaded from the APIs resource folder by prefab name, and a name
		// already present in the scene is skipped.
		for (int i = 0, length = initResources.Count; i < length; i++) {
			//Do not load a second init resource if one already exists
			GameObject reference = GameObject.Find(initResources[i].name);
			if (reference != null) { continue; }
			
			GameObject clone = (GameObject)Instantiate(Resources.Load("APIs/" + initResources[i].name));
			clone.transform.parent = sharedRoot.transform;
		}
		
		//Create map object
		map = (GameObject)Instantiate(Resources.Load("Map"));
		map.transform.parent = sharedRoot.transform;
		mapApi = map.GetComponent<MapApi>();

		//Create fader
		GameObject fader = (GameObject)Instantiate(Resources.Load("Fader"));
		fader.transform.parent = sharedRoot.transform;
		fadeAPI = fader.GetComponent<CameraFade>();

		//Create game input
		GameObject input = (GameObject)Instantiate(Resources.Load("Input"));
		input.transform.parent = sharedRoot.transform;

		//Create player character
		GameObject player = GetInstance("Player");
		if (player != null) {
			player.transform.parent = sharedRoot.transform;
		}

		//Hard check for a player root or respawn object
		if (!player) { Debug.LogError("A player or player respawn point must be present in order to launch the game from this scene"); }

		//Create camera
		GameObject camera = (GameObject)Instantiate(Resources.Load("_MainCamera"));
		// Throws if no player was found, since the error above only logs.
		camera.SendMessage("SetTarget", player.transform);

		//Catalogue the existing and starting scene
		CatalogueScene("Debug");
		mapApi.SetCurrentScene(Application.loadedLevelName);
		loaded = true;
	}

	//Walk the scene's root objects and create a container that relates to the scene name
	void CatalogueScene(string sceneName) {
		GameObject sceneRoot = new GameObject("_Scene" + sceneName);
		foreach (GameObject obj in FindObjectsOfType(typeof(GameObject))) {
			//Move *only* scene objects and root objects
			if (obj.transform.parent != null || blacklist.ContainsKey(obj.name)) {  continue; }
			obj.transform.parent = sceneRoot.transform;
		}
	}

	//Load scene after wiping current root objects
	public void SetScene(string sceneName) {
		mapApi.SetCurrentScene(sceneName);
		mapApi.UpdateScene();
		// Time stays frozen until the additive load finishes and the coroutine restores it.
		Time.timeScale = 0;
		foreach (GameObject obj in FindObjectsOfType(typeof(GameObject))) {
			//Destroy *only* scene objects and root objects
			if (obj.transform.parent != null || blacklist.ContainsKey(obj.name)) {  continue; }
			Destroy(obj);
		}
		StartCoroutine(LoadSceneAsyncAlt());
	}

	//Load scene after wiping current root objects
	public void SetScene(string sceneName, string location) {
		MapApi api = MapApi.current;
		// Marks the transfer as custom so PosPlayer looks the doorway up by customSceneId instead
		// of by opposite direction.
		api.prevDirection = DoorwayDirection.custom.ToString();
		api.targetSceneId = location;
		LoadScene(sceneName);
	}

	//Load the target scene passed in through late behaviors
	public void LoadScene(string sceneName) {
		mapApi.SetCurrentScene(sceneName);
		fadeAPI.FadeOut(BeginSceneLoad);
	}

	//Enter the next scene
	private void BeginSceneLoad() {
		// Runs as the fade-out callback, so old scene objects are removed only once the screen is
		// dark.
		Time.timeScale = 0;
		
		foreach (GameObject obj in FindObjectsOfType(typeof(GameObject))) {
			//Destroy *only* scene objects and root objects
			if (obj.transform.parent != null || blacklist.ContainsKey(obj.name)) {  continue; }
			Destroy(obj);
		}

		StartCoroutine(LoadSceneAsync());
	}

	IEnumerator LoadSceneAsync() {
		loaded = false;
		MasterAudio.StopEverything();
		sceneParallax = null;
		string scene = mapApi.currentScene;
		// Loaded additively so the shared root and its children survive the change.
		Application.LoadLevelAdditive(scene);
		// Waits one frame so the new scene's root objects exist before they are catalogued.
		yield return 0;
		// Cataloguing must come before PosPlayer, because new root objects are grouped under the
		// scene container here.
		CatalogueScene (scene);
		mapApi.UpdateScene();
		fadeAPI.FadeIn();
		Time.timeScale = 1;
		PosPlayer();
		loaded = true;
		// sceneParallax is cleared before loading, so only a parallax that registers from the new
		// scene gets set up.
		if (sceneParallax != null) {
			sceneParallax.Setup();
		}
	}

	IEnumerator LoadSceneAsyncAlt() {
		loaded = false;
		MasterAudio.StopEverything();
		sceneParallax = null;
		string scene = mapApi.currentScene;
		Application.LoadLevelAdditive(scene);
		yield return 0;
		CatalogueScene(scene);
		fadeAPI.FadeIn();
		Time.timeScale = 1;
		loaded = true;
		if (sceneParallax != null) {
			sceneParallax.Setup();
		}
	}

	private void PosPlayer() {
		// An empty direction means no doorway transfer, so the player keeps its position.
		if (mapApi.prevDirection == string.Empty) { return; }
		//Reposition the player in the scene
		GameObject player = GetInstance ("_Shared/Player");
		GameObject[] doorways = GameObject.FindGameObjectsWithTag("Doorway");
		GameObject doorway = null;

		//Check for custom doorway override
		if (mapApi.prevDirection == DoorwayDirection.custom.ToString()) {
			foreach (GameObject each in doorways) {
				Doorway item = each.GetComponent<Doorway>();
				if (item.customSceneId == mapApi.targetSceneId) {
					doorway = each;
					break;
				}
			}

			if (doorway == null) {
				Debug.LogError (string.Format ("Failed to discover the corresponding scene doorway ID for custom doorway: {0}", mapApi.targetSceneId));
			}

			// Throws if no custom doorway matched, since the error only logs.
			player.transform.position = doorway.transform.position;
		} else {

		// Entering from the north puts the player at the new scene's south doorway, and so on.
		string prevOpposite = doorOpposite[mapApi.prevDirection].ToString();
		Doorway door = null;

		foreach (GameObject each in doorways) {
			door = each.GetComponent<Doorway>();
			if (door.direction.ToString() == prevOpposite) {
				doorway = each;
				break;
			}
		}

		//Doorway based spawn point
		if (!mapApi.isDoorway) {
			// Uses the last door seen in the loop, which is the matched one only when a match was
			// found.
			switch (door.direction.ToString()) {
				case "west": {
					Vector3 pos = doorway.transform.position;
					// Example: doorway width 2 and player width 1 give x + 1 + 0.5 + 0.5 = x + 2.
					pos.x += doorway.collider2D.bounds.size.x/2 + player.collider2D.bounds.size.x/2 + 0.5f;
					pos.y += (doorway.collider2D.bounds.size.y/2)*-1 + mapApi.prevRelPosition.y;
					player.transform.position = pos;
				}
					break;
				case "east": {
					Vector3 pos = doorway.transform.position;
					pos.x += (doorway.collider2D.bounds.size.x/2)*-1 - player.collider2D.bounds.size.x/2 - 0.5f;
					pos.y += (doorway.collider2D.bounds.size.y/2)*-1 + mapApi.prevRelPosition.y;
					player.transform.position = pos;
				}
					break;
				case "north": {
					Vector3 pos = doorway.transform.position;
					pos.x += mapApi.prevRelPosition.x;
					pos.y += (doorway.collider2D.bounds.size.y/2)*-1 - player.collider2D.bounds.size.y/2 - 0.2f;
					player.transform.position = pos;
				}
					break;
				case "south": {
					Vector3 pos = doorway.transform.position;
					pos.x += mapApi.prevRelPosition.x;
					pos.y += doorway.collider2D.bounds.size.y/2 + player.collider2D.bounds.size.y/2 + 0.5f;
					player.transform.position = pos;
				}
				break;
			}
		}
		//Point doorway based spawn point
		else {
			// Point doorway: the player's collider bottom is set on the doorway's bottom edge,
			// centred horizontally.
			Vector3 pos = doorway.collider2D.bounds.center;
			pos.y = doorway.collider2D.bounds.min.y;
			CircleCollider2D playerCol = player.GetComponent<CircleCollider2D>();
			pos.y += player.transform.position.y - playerCol.bounds.min.y;
			player.transform.position = pos;
		}

		}

		//Update player target in the camera
		GameObject camera = GetInstance("/_MainCamera");
		camera.SendMessage("SetTarget", player.transform);
		// Carries over momentum from the previous scene.
		player.rigidbody2D.velocity = mapApi.prevVelocity;

		//Update position of companion npc
		if (CompanionManager.current != null) {
			CompanionManager.current.SetNpc();
		}
	}

	//Retrieve scene instances (to be used in persistent scenes)
	private GameObject GetInstance(string name) {
		// Prefers the instantiated clone over a scene-placed object with the same base name.
		GameObject o = GameObject.Find (name + "(Clone)");
		if (o) { return o; }
		o = GameObject.Find (name);
		return o;
	}
}
