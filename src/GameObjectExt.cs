using UnityEngine;

public static class GameObjectExt {
	/*
	Finds a game object using the provided string, but will search for a clone before just an object of that name
	*/
	public static GameObject FindClone(string name) {
		GameObject t = GameObject.Find(name + "(Clone)");
		if(t == null) {
			t = GameObject.Find(name);
		}
		return t;
	}
}
