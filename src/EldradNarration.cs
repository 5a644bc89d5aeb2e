/*
 * Plays queued narration clips one after another on its AudioSource. Play only queues a clip,
 * Update starts the next one whenever the source is idle, and Stop empties the queue and halts
 * playback.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent (typeof(AudioSource))]
public class EldradNarration : MonoBehaviour
{
	public static EldradNarration current;

	[HideInInspector]
	public List<AudioClip> clips = new List<AudioClip>();
	
	void Awake()
	{
		current = this;
	}

	public void Play(AudioClip clip)
	{
		clips.Add(clip);
	}

	public void Stop()
	{
		clips.Clear();

		audio.Stop();
	}

	void Update()
	{
		if(clips.Count == 0 || audio.isPlaying) return;

		audio.clip = clips[0];
		audio.Play();
		clips.RemoveAt(0);
	}
}
