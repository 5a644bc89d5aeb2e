// Stand-in for Unity's audio: an AudioSource records what it plays; a clip plays for its length
// in real time (not scaled by Time.timeScale). No sound is made.
using System;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;

		[NonSerialized] bool playing;
		[NonSerialized] float startTime;

		public bool isPlaying {
			get { return playing && clip != null && Time.realtimeSinceStartup - startTime < clip.length; }
		}

		public void Play()
		{
			playing = true;
			startTime = Time.realtimeSinceStartup;
		}

		public void Stop()
		{
			playing = false;
		}
	}

	public sealed class AudioClip : Object
	{
		float m_Length;

		AudioClip()
		{
		}

		// Seconds.
		public float length {
			get { return m_Length; }
		}

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.m_Length = (float)lengthSamples / frequency;
			return clip;
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}
}
