using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Lighting;

/// <summary>
/// Scene-level map state. The last instance to run Awake becomes current, and it passes each
/// scene's light profile to the LightController.
/// </summary>
public class MapApi : MonoBehaviour {
	public static MapApi current; 

	private MapData mapData;
	private LightController lightApi;
	public string prevDirection;
	public Vector3 prevRelPosition;
	public Vector2 prevVelocity;
	public string currentScene;
	public bool isDoorway; //Set to true if player reached env_door. Used by env_door_teleporter to determine arrival/exit "worldPosition".
	public string targetLocationId; //To determine spawn in GotoSpawnAtLocation.cs.
	public string targetSceneId; //To determine spawn in GotoSpawnAtLocation.cs.
	private bool ready;

	///////////////////////////////////////////////////////////////////////////// Awake ~

	void Awake () {
	    current = this;
	    mapData = gameObject.GetComponent<MapData>();
	}
	
	///////////////////////////////////////////////////////////////////////////// Start ~
	
	void Start () {
	    // Looked up in Start rather than Awake so that the shared objects exist first. ready
	    // guards UpdateScene calls made before this point.
	    lightApi = GameObjectExt.FindClone("_Shared/LevelLighting").GetComponent<LightController>();
	    ready = true;

	    //Prevent error for non-scene maps
	    if(mapData.scenes.ContainsKey(currentScene)) {
	    	lightApi.UpdateProfile(GetCurrentScene().lightProfile);
	    }
	  }
	
	///////////////////////////////////////////////////////////////////////////// Get Current Scene ~

	public MapTile GetCurrentScene () {
	    return mapData.scenes.ContainsKey(currentScene) ? mapData.scenes[currentScene] : null;
	}

	///////////////////////////////////////////////////////////////////////////// Get Current Map ~

	public Map GetCurrentMap () {
		var sceneData = GetCurrentScene();
		// Scenes missing from the map data fall back to this fixed map id.
		var mapId = sceneData != null? sceneData.map : "3864b703-49a7-4205-a7f5-7b22d06fee94";   //mapret-cell used as fallback default non scene map

	    return mapData.maps[mapId];
	}

	///////////////////////////////////////////////////////////////////////////// Set Current Scene ~

	public void SetCurrentScene ( string newScene ) {
		currentScene = newScene; 
	}

	///////////////////////////////////////////////////////////////////////////// UpdateScene ~

	public void UpdateScene () {
		var currentSceneId = currentScene; 

		//Update adjacent directions as discovered
		if(mapData.scenes.ContainsKey(currentSceneId)) {
			var sceneDirections = mapData.scenes[currentSceneId].direction;
			//North
			if(sceneDirections["north"].on) {
				mapData.discovered[sceneDirections["north"].scene] = true;
			}

			//West
			if(sceneDirections["west"].on) {
				mapData.discovered[sceneDirections["west"].scene] = true;
			}

			//East
			if(sceneDirections["east"].on) {
				mapData.discovered[sceneDirections["east"].scene] = true;
			}

			//South
			if(sceneDirections["south"].on) {
				mapData.discovered[sceneDirections["south"].scene] = true;
			}

			//Update visited states
			mapData.visited[currentSceneId] = true;
			mapData.discovered[currentSceneId] = true;
		}
		
		//Toggle light profile if scene exists in map data
		var currentTile = GetCurrentScene();
		// Scenes without tile data keep whatever lighting is currently active.
		if(ready && currentTile != null) {
			lightApi.UpdateProfile(currentTile.lightProfile); 
		}
	}

	///////////////////////////////////////////////////////////////////////////// GetMapTilesAsArray ~

	public MapTile[,] GetMapTilesAsArray (Map m) {

		//Multidimensional arrays are representation of rows and columns, so dims are flipped for "row then col".
		var layoutCopy = new MapTile[m.layoutHeight,m.layoutWidth];

		for(var row = 0; row < m.layoutHeight; row++) {
			for(var col = 0; col < m.layoutWidth; col++) {
				var index = row*m.layoutWidth + col;
				var tileKey = (string) m.layout[index];  //ArrayLists can only retrieve a scene id which is a string

				// A null layout entry stays a null tile, which marks an empty grid cell.
				if(tileKey != null) {
					layoutCopy[row,col] = mapData.mapTiles[tileKey];
				}
			}
		}

		return layoutCopy;
	}

	///////////////////////////////////////////////////////////////////////////// IsVisited ~

	public bool IsVisited (string scene) {
	    return mapData.visited.ContainsKey(scene) ? mapData.visited[scene] : false;
	}

	///////////////////////////////////////////////////////////////////////////// IsDiscovered ~

	public bool IsDiscovered (string scene) {
		var isVisited = IsVisited(scene);
		var isDiscovered = mapData.discovered.ContainsKey(scene) ? mapData.discovered[scene] : false;
	    // A visited scene always counts as discovered, even if it has no discovered entry.
	    return isVisited || isDiscovered;
	}

	///////////////////////////////////////////////////////////////////////////// CollectItem ~

	public void CollectItem () {
	    // Counts against the current scene. Repeated calls keep adding, with no cap at
	    // collectibleCount.
	    var collectedCount = mapData.collected.ContainsKey(currentScene) ? mapData.collected[currentScene] : 0;
		collectedCount += 1;
		mapData.collected[currentScene] = collectedCount;
	}

	///////////////////////////////////////////////////////////////////////////// IsAllCollected ~

	public bool IsAllCollected (string scene) {
		var collectedCount = mapData.collected.ContainsKey(scene) ? mapData.collected[scene] : 0;
	    // Throws if the scene is not in map data. A scene with no collectibles returns true
	    // immediately.
	    return collectedCount >= mapData.scenes[scene].collectibleCount; 
	}

}

///////////////////////////////////////////////////////////////////////////// Map [Class] ~

public class Map {
    public string name {get; set;}
    public ArrayList layout {get; set;}
    public int layoutWidth {get; set;}
    public int layoutHeight {get; set;}
}

/////////////////////////////////////////////////////////////////////////// MapTileDirection [Class] ~

public class MapTileDirection {
    public bool on;
    public string scene;
}

/////////////////////////////////////////////////////////////////////////// MapTile [Class] ~

public class MapTile {
    //A tile can get its scene, map references via key predicted by file naming conventions.
    public string scene {get; set;}
    public string map {get; set;}

    //Config
    public string lightProfile {get; set;}
    public bool respawn;
    public int collectibleCount;
    public Dictionary<string, MapTileDirection> direction {get; set;} 
}
