using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// Loads the map JSON from Resources and merges per-scene respawn and collectible settings into the
/// tiles.
/// </summary>
public class MapData : MonoBehaviour {

	private bool locked = false;

	public Dictionary<string,Map> maps;
	public Dictionary<string,MapTile> mapTiles;

	public Dictionary<string, MapTile> scenes = new Dictionary<string, MapTile>();
	public Dictionary<string, bool> respawn;
	public Dictionary<string, int> collectibles;
	public Dictionary<string, int> collected = new Dictionary<string, int>();
	public Dictionary<string, bool> visited = new Dictionary<string, bool>();
	public Dictionary<string, bool> discovered = new Dictionary<string, bool>();

	///////////////////////////////////////////////////////////////////////////// Awake ~

	void Awake () {
		// locked is an instance field, so this check only fires if Awake runs twice on the same
		// component.
		if(locked) {
			Debug.LogError("2 instances may never exist of MapData, use GameObject.Find('Map') in Start() instead");
		}
	    locked = true;
	    Populate();
	}

	///////////////////////////////////////////////////////////////////////////// Populate ~

	void Populate () {
		//Populate the master lists manually instead of json defaults for performance since json was huge before.
		//Resources.ToString() bypasses file extension vs. just Load("Data/Map")
		var jsonString = Resources.Load("Data/Maps").ToString();
		maps = JsonConvert.DeserializeObject<Dictionary<string,Map>>(jsonString);

		jsonString = Resources.Load("Data/MapTiles").ToString();
		mapTiles = JsonConvert.DeserializeObject<Dictionary<string,MapTile>>(jsonString);

		jsonString = Resources.Load("Data/MapRespawn").ToString();
	    respawn = JsonConvert.DeserializeObject<Dictionary<string, bool>>(jsonString);

		jsonString = Resources.Load("Data/MapCollectibles").ToString();
	    collectibles = JsonConvert.DeserializeObject<Dictionary<string, int>>(jsonString);

	    // Tiles are re-keyed by scene name. A later tile with the same scene overwrites an earlier
	    // one.
	    foreach (KeyValuePair<string, MapTile> entry in mapTiles) {
	    	var key = entry.Value.scene;
	    	scenes[key] = entry.Value;

	    	if(!respawn.ContainsKey(key)) {
	    		Debug.LogWarning("Scene name " + key + " is missing from Resources/Data. Verify the scene loads properly and is added to the build settings. Then attempt PostProcess -> Record Map Locations.");
	    	}

	    	// Assign settings instead of having a nested object in each scene entry
	    	// to prevent editor tool from overwriting them.
	    	if(respawn.ContainsKey(key)) {
	    		scenes[key].respawn = respawn[key];
	    	} 
	    	// Scenes without an entry keep a collectibleCount of 0, which makes them count as
	    	// fully collected.
	    	if(collectibles.ContainsKey(key)) {
	    		scenes[key].collectibleCount = collectibles[key];
	    	}
	    }
	}

//End MapData
}
