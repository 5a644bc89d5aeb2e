using UnityEngine;

public static class GameObjectExt {
	/*
	Finds a game object using the provided string, but will search for a clone before just an object of that name
	*/
	public static GameObject FindClone(string name) {
		GameObject found = GameObject.Find(name + "(Clone)");
		if(found == null) {
			found = GameObject.Find(name);
		}
		return found;
	}
}
