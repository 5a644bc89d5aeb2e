// Stand-in for Master Audio's MasterAudio: an audio device with no sound; it keeps the list of
// sound groups playing (with their source transform), which stops and pauses change.
using System.Collections.Generic;
using UnityEngine;

public static class MasterAudio
{
	public class PlayingSound
	{
		public string soundGroupName;
		public Transform sourceTrans;
		public bool paused;
	}

	// A sound stays here until something stops it: the device has no clips to run out.
	public static readonly List<PlayingSound> playing = new List<PlayingSound>();

	// A new play session starts with nothing playing.
	static MasterAudio()
	{
		Loop.onReset += playing.Clear;
	}

	public static void PlaySound3DAndForget(string sType, Transform sourceTrans, bool attachToSource = false, float? soundPitch = null)
	{
		playing.Add(new PlayingSound { soundGroupName = sType, sourceTrans = sourceTrans });
	}

	public static void PlaySound(string sType)
	{
		playing.Add(new PlayingSound { soundGroupName = sType });
	}

	public static void PauseSoundGroup(string sType)
	{
		foreach (PlayingSound sound in playing) {
			if (sound.soundGroupName == sType) {
				sound.paused = true;
			}
		}
	}

	public static void StopSoundGroupOfTransform(Transform trans, string sType)
	{
		playing.RemoveAll(sound => sound.soundGroupName == sType && sound.sourceTrans == trans);
	}

	public static void StopEverything()
	{
		playing.Clear();
	}
}
