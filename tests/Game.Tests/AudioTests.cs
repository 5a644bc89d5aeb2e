/*
 * Drives the game's audio from PlayMaker states and checks the result: crossfades between music
 * tracks, music and game volume, the narrator's clips in turn, and a weapon's hit sound. Each test
 * builds an FSM or objects in code, runs frames through Loop and reads the state back. Tracks()
 * turns the music API's children into one string that an assert can compare.
 */
using System.Linq;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Xunit;

// The music under _Shared, the narrator and the sounds of hits.
public class AudioTests : EngineTest
{
	// The tracks under the music API: name, volume, tag.
	static string Tracks()
	{
		// Children in hierarchy order, each as name, volume to two decimals and tag, joined by
		// commas.
		return string.Join(", ", Music.MusicApi.current.transform.Cast<Transform>().Select(t => t.name + " " + t.GetComponent<AudioSource>().volume.ToString("0.00") + " " + t.tag));
	}

	[Fact]
	public void PlayMusicCrossfadesToEachTrackInTurnAndAnUnknownIdChangesNothing()
	{
		StartGame();
		Loop.Frames(30);
		Assert.Equal("BATTLEFIELD 0.50 Music", Tracks());

		PlayMakerFSM fsm = new GameObject("Encounter").AddComponent<PlayMakerFSM>();
		// DUNGEON names no track, yet the state still finishes, and the tracks listed later show
		// that it left the music alone.
		fsm.Fsm.AddState("Unknown", new PlayMusic { trackId = "DUNGEON" }).AddTransition("FINISHED", "Fight");
		fsm.Fsm.AddState("Fight", new PlayMusic { trackId = "BATTLEFIELD_COMBAT" }).AddTransition("FINISHED", "Won");
		fsm.Fsm.AddState("Won", new PlayMusic { trackId = "BATTLEFIELD" });
		Loop.Frames(16);
		Assert.Equal("Won", fsm.Fsm.ActiveStateName);
		// Mid-crossfade both tracks sit at 0.25, and the outgoing one keeps the Music tag.
		Assert.Equal("BATTLEFIELD 0.25 Music, BATTLEFIELD_COMBAT 0.25 Untagged", Tracks());
		Loop.Frames(31);
		// Won asks for BATTLEFIELD again, so the fade turns round and the combat track now holds
		// the tag.
		Assert.Equal("BATTLEFIELD_COMBAT 0.25 Music, BATTLEFIELD 0.25 Untagged", Tracks());
		Loop.Frames(20);
		// Once a fade ends, only the incoming track is left, back at 0.50.
		Assert.Equal("BATTLEFIELD 0.50 Music", Tracks());
	}

	[Fact]
	public void VolumeActionsSetTheMusicAtOnceOrOverTimeAndTurnTheCamerasListenerOff()
	{
		StartGame();
		Loop.Frames(30);
		FsmFloat gameVolume = new FsmFloat();
		PlayMakerFSM fsm = new GameObject("Cutscene").AddComponent<PlayMakerFSM>();
		// Quiet sets 0.2 with no transition time, copies the listener volume and switches the
		// camera's listener off, all within one frame.
		fsm.Fsm.AddState("Quiet", new SetMusicVolume { transitionTime = 0f, targetVolume = 0.2f }, new GetGameVolume { storeVolume = gameVolume }, new ToggleDefaultAudioListener { enable = false }).AddTransition("END", "Loud");
		fsm.Fsm.AddState("Loud", new SetMusicVolume { transitionTime = 1f, targetVolume = 0.8f });

		Loop.Frame();
		Assert.Equal("BATTLEFIELD 0.20 Music", Tracks());
		Assert.Equal(AudioListener.volume, gameVolume.Value);
		Assert.False(Camera.main.GetComponent<AudioListener>().enabled);
		fsm.SendEvent("END");
		Loop.Frames(29);
		// 0.50 is halfway from 0.20 to 0.80 over the 1 s transition.
		Assert.Equal("BATTLEFIELD 0.50 Music", Tracks());
		Loop.Frames(31);
		Assert.Equal("BATTLEFIELD 0.80 Music", Tracks());
	}

	[Fact]
	public void TheNarratorPlaysItsLinesInOrderAndTheFsmWaitsUntilTheyEnd()
	{
		StartGame();
		// A clip's length is its samples over its frequency: 88200 / 44100 = 2 s here and 132300 /
		// 44100 = 3 s for the second. Both play in real time.
		AudioClip first = AudioClip.Create("first", 2 * 44100, 1, 44100, false);
		AudioClip second = AudioClip.Create("second", 3 * 44100, 1, 44100, false);
		PlayMakerFSM fsm = new GameObject("Story").AddComponent<PlayMakerFSM>();
		// Both lines go to the narrator's AudioSource in order. GetNarrationPlaying checks every
		// frame and sends DONE once nothing is playing.
		fsm.Fsm.AddState("Narrate", new PlayNarration { audioFile = new FsmObject { Value = first } }, new PlayNarration { audioFile = new FsmObject { Value = second } }, new GetNarrationPlaying { everyFrame = true, falseEvent = new FsmEvent("DONE") }).AddTransition("DONE", "Play");
		fsm.Fsm.AddState("Play");
		AudioSource voice = EldradNarration.current.GetComponent<AudioSource>();

		Loop.Frames(60);
		Assert.Same(first, voice.clip);
		Loop.Frames(120);
		Assert.Same(second, voice.clip);
		Assert.Equal("Narrate", fsm.Fsm.ActiveStateName);
		Loop.Frames(125);
		Assert.Equal("Play", fsm.Fsm.ActiveStateName);
	}

	[Fact]
	public void AWeaponEnteringAReceiverPlaysItsSoundThere()
	{
		GameObject crate = new GameObject("Crate");
		crate.AddComponent<BoxCollider2D>();
		Prefabs.Set(crate.AddComponent<Combat.WeaponSoundReceiver>(), "masterAudioGroupName", "WoodHit");
		GameObject hand = new GameObject("Hand");
		// Hand and sword start at x = -3, clear of the crate at the origin, so moving each to the
		// origin later is an entry into the crate's collider.
		hand.transform.position = new Vector3(-3f, 0f, 0f);
		hand.AddComponent<Rigidbody2D>().isKinematic = true;
		hand.AddComponent<BoxCollider2D>().isTrigger = true;
		GameObject sword = (GameObject)Object.Instantiate(hand);
		sword.AddComponent<Combat.WeaponSoundEmitter>();

		Loop.Frame();
		hand.transform.position = Vector3.zero;
		Loop.Frames(2);
		// The hand has no WeaponSoundEmitter, so its entry plays nothing.
		Assert.Empty(MasterAudio.playing);
		sword.transform.position = Vector3.zero;
		Loop.Frames(2);
		Assert.Equal("WoodHit", MasterAudio.playing.Single().soundGroupName);
		// The sound is placed at the receiver, not at the weapon.
		Assert.Same(crate.transform, MasterAudio.playing[0].sourceTrans);
	}
}
