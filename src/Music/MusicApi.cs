using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Music {

	[System.Serializable] 
	public class Track {
		public string id;
		public AudioClip clip;
	}


	/// <summary>
	/// Crossfades tracks. Each one is a child spawned from musicPrefab; the finished track is
	/// tagged "Music" so the next transition can fade it out.
	/// </summary>
	public class MusicApi : MonoBehaviour {

		// api: current music :D
		public static MusicApi current;

		// default music volume
		[Range(0,1), SerializeField]
		private float volume;
		[SerializeField]
		private bool playOnAwake = true;
		[SerializeField]
		private bool debug;
		[SerializeField]
		private GameObject debugContainer;
		[SerializeField]
		private GameObject musicPrefab;
		
		// collection of track ids mapped to actual clips
		private Dictionary<string,Track> trackLib = new Dictionary<string,Track>();
		// queue of incoming music changes
		private List<string> audioQueue = new List<string>();

		// information about the current song being played
		[SerializeField]
		private string autoPlayId;
		private string currentSongId;

		[SerializeField]
		private List<Track> tracks;
		private bool inTransition;


		private IEnumerator tweenMusic;

		private void Awake() {
			// With several instances, the last one to Awake becomes current.
			current = this;

			// destroy debug info if is not enabled
			if (debugContainer != null) {
				debugContainer.SetActive(debug);
			}

			// map all tracks into a hash table for quick look up
			foreach (var t in tracks) {
				// Add throws on a duplicate id, so track ids must be unique.
				trackLib.Add(t.id, t);
			}

			// force a song at startup, if required. First music only, so skip the transition
			if (playOnAwake && !string.IsNullOrEmpty(autoPlayId)) {
				// Still fades in over 1 second, with no delay.
				Play(autoPlayId, 1, 0);
			}
		}

		// return true or false if this api includes the music id
		public bool HasId(string id) {
			return trackLib.ContainsKey(id);
		}

		// api: player a song, handles double queue and fades
		public void Play(string id, float fadeTime = 1f, float delay = 0f) {
			// check if the song is a real thing
			if (!trackLib.ContainsKey(id)) {
				Debug.LogError(string.Format("The requested track ID does not exist: {0}", id));
				return;
			}
			
			// ignore a request if they are the same. See below for double double queue override
			if (id == currentSongId) {
				// A repeat of the current id is dropped unless other tracks are pending. For
				// example, during B with queue [B, A], Play(B) gives [B, A, B], so B returns after
				// A.
				if (audioQueue.Count == 0) {
					return;
				}
				if (id == audioQueue[ audioQueue.Count-1 ]) {
					return;
				}
			}
		
			// add new song request to the queue
			audioQueue.Add(id);

			// ignore the request, allow the coroutine to handle the change
			if ( ! inTransition) {

				// stop the exisiting function call if one is mid transition
				if (tweenMusic != null) {
					StopCoroutine(tweenMusic);
				}

				// start the coroutine to modify the gameobject
				StartCoroutine( Transition(id, fadeTime, delay) );
			}
		}

		// api: set volume with immediate effect
		public void SetVolume(float volume) {
			// stop transition mid way through, kill the fade-on
			if (tweenMusic != null) {
				StopCoroutine(tweenMusic);
			}

			this.volume = volume;
			AudioSource[] soundPrefab = GetComponentsInChildren<AudioSource>();
			foreach (var a in soundPrefab) {
				a.volume = volume;
			}
		}

		public void TransitionVolume(float volume, float seconds) {
			// Stored even when the tween is skipped, so the next Transition fades up to this
			// level.
			this.volume = volume;

			// allow npc / system entities to set the volume, but do not allow the volume to set while the main music is transitioning
			if (inTransition) {
				return;
			}

			// deplete the current coroutine. Reset.
			if (tweenMusic != null) {
				StopCoroutine(tweenMusic);
			}

			// create new
			tweenMusic = TransitionVolumeLoop(volume, seconds);
			StartCoroutine(tweenMusic);
		}
		
		// handles the transition of volume change.
		public IEnumerator TransitionVolumeLoop(float targetVol, float time) {

			if (debug) {
				Debug.Log("Transition Start");
			}

			// Only the first child AudioSource is tweened.
			AudioSource sound = GetComponentInChildren<AudioSource>();
			float startVol = sound.volume;
			float timer = 0;

			// timing loop
			while (timer <= 1) {
				// speed
				timer += Time.deltaTime / time;
				// lerp
				sound.volume = Mathf.Lerp(startVol,targetVol,timer);
				// NOP
				yield return null;
			}

			if (debug) {
				Debug.Log("Transition Complete");
			}
		}
		// end tween

		// This should be run over a coroutine
		public IEnumerator Transition(string id, float fadeTime = 1f, float delay = 0f) {

			// announce started transition, prevent duplicate start calls
			inTransition = true;
			currentSongId = id;

			var prefab = Instantiate( musicPrefab ) as GameObject;
			prefab.transform.SetParent(gameObject.transform);
			prefab.name = id;

			var audioPrefab = prefab.GetComponent<AudioSource>();
			audioPrefab.clip = trackLib[id].clip;
			// The track plays through the delay at the musicPrefab source's starting volume.
			audioPrefab.Play();

			// support a timed delay, if any. Wave before completion
			yield return new WaitForSeconds(delay);

			// fade into this song while fading out the last
			GameObject fadeObject = GameObject.FindWithTag("Music");
			// Both sources move by the same step. With volume 0.5 and fadeTime 1, the fade ends
			// after about 0.5 s.
			while (audioPrefab.volume < volume) {

				float changeRate = Time.deltaTime / fadeTime;

				// fade out last music, destroyed after this loop
				if (fadeObject) {
					fadeObject.GetComponent<AudioSource>().volume -= changeRate;
				}

				// full music fade in
				audioPrefab.volume += changeRate;
				
				// give control back to unity
				yield return new WaitForSeconds(Time.deltaTime);
			}
			Destroy(fadeObject);

			// tag this as the main music
			prefab.tag = "Music";

			// remove this id from the queue
			audioQueue.RemoveAt(0);

			// allow unsynced calls to this api to be triggered
			inTransition = false;

			// if there is anything in the queue, start the music sequence again if possible
			if (audioQueue.Count > 0) {
				// Queued tracks always use the defaults: a 1 second fade and no delay.
				StartCoroutine(Transition( audioQueue[0] ));
			}
			yield return true;
		}
	}
}
