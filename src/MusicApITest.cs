using UnityEngine;

public class MusicApITest : MonoBehaviour {

	public Music.MusicApi musicApi;

	void Start () {
		
	}
	void Update () {

	}
	public void play() {
		// random selection of main or combat :D
		string track = "";
		// The integer Range excludes its max, so this is 0 or 1 with even odds.
		if (Random.Range(0,2) == 0) {
			track = "Main";
		}
		else {
			track = "Combat";
		}
		musicApi.Play(track, 1, 0);
	}
}
