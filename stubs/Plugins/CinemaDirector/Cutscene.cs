// Stand-in for Cinema Director's Cutscene: plays the tracks below it over its duration through the
// frame loop, then goes back to Inactive and reverts the state its revertable items cached.
using System.Collections.Generic;
using UnityEngine;
using CinemaDirector.Helpers;

namespace CinemaDirector
{
	public class Cutscene : MonoBehaviour
	{
		public enum CutsceneState
		{
			Inactive,
			Playing
		}

		[SerializeField]
		private float duration = 30f;

		private float runningTime;
		private CutsceneState state = CutsceneState.Inactive;
		private List<RevertInfo> revertCache = new List<RevertInfo>();

		public float Duration {
			get { return duration; }
			set { duration = value; }
		}

		public CutsceneState State {
			get { return state; }
		}

		public void Play()
		{
			if (state != CutsceneState.Inactive) {
				return;
			}
			state = CutsceneState.Playing;
			runningTime = 0f;
			revertCache.Clear();
			foreach (TimelineTrack track in GetComponentsInChildren<TimelineTrack>()) {
				track.Initialize();
				foreach (TimelineItem item in track.GetItems()) {
					IRevertable revertable = item as IRevertable;
					if (revertable == null) {
						continue;
					}
					RevertMode mode = Application.isPlaying ? revertable.RuntimeRevertMode : revertable.EditorRevertMode;
					if (mode == RevertMode.Revert) {
						revertCache.AddRange(revertable.CacheState());
					}
				}
			}
		}

		void Update()
		{
			if (state != CutsceneState.Playing) {
				return;
			}
			runningTime = Mathf.Min(runningTime + Time.deltaTime, duration);
			TimelineTrack[] tracks = GetComponentsInChildren<TimelineTrack>();
			foreach (TimelineTrack track in tracks) {
				track.UpdateTrack(runningTime);
			}
			if (runningTime < duration) {
				return;
			}
			foreach (TimelineTrack track in tracks) {
				track.Stop();
			}
			state = CutsceneState.Inactive;
			// Latest first, so a member cached twice ends at its first value.
			for (int i = revertCache.Count - 1; i >= 0; i--) {
				revertCache[i].Revert();
			}
			revertCache.Clear();
		}
	}
}
