// Stand-in for the Unity engine's player loop: the one entry through which the host runs
// frames. A frame runs the fixed steps (FixedUpdate, then physics), Start where due, Update,
// coroutines, the animators, LateUpdate, OnGUI, then the deferred loads and destroys.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Loop
	{
		// Real seconds a frame lasts.
		public static float frameTime = 1f / 60f;
		static float fixedAccumulator;

		internal static List<Action> endOfFrame = new List<Action>();

		// The libraries' stand-ins clear here what they keep outside the scene.
		public static event Action onReset;

		// Ends a play session: every object of the scene is destroyed and time runs again from 0, as
		// when the editor leaves play mode; the next session's fixed steps start afresh, in step
		// with time. What lives outside the scene goes too, as a new process starts without it: the
		// devices' held state, the host's registered assets and levels, and the libraries' state.
		public static void Reset()
		{
			foreach (GameObject root in Scene.roots.ToArray()) {
				Scene.DestroyNow(root);
			}
			endOfFrame.Clear();
			fixedAccumulator = 0f;
			Time.time = Time.fixedTime = 0f;
			Scene.RunDestroys();
			Time.timeScale = 1f;
			Input.Reset();
			Resources.assets.Clear();
			Application.levels.Clear();
			Application.loadedLevelName = "";
			if (onReset != null) {
				onReset();
			}
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++) {
				Frame();
			}
		}

		public static void Frame()
		{
			Time.frameCount++;
			Time.realtimeSinceStartup += frameTime;
			Time.deltaTime = frameTime * Time.timeScale;
			Input.NextFrame();

			RunStarts();
			fixedAccumulator += Time.deltaTime;
			while (fixedAccumulator >= Time.fixedDeltaTime) {
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.inFixedStep = true;
				Time.fixedTime += Time.fixedDeltaTime;
				Run("FixedUpdate");
				Physics2D.Step(Time.fixedDeltaTime);
				Time.inFixedStep = false;
			}

			Time.time += Time.deltaTime;
			RunStarts();
			Run("Update");
			Resume();
			Animator.UpdateAll(Time.deltaTime, frameTime);
			Run("LateUpdate");
			GUI.BeginPass();
			Run("OnGUI");
			GUI.EndPass();
			foreach (Action action in endOfFrame.ToArray()) {
				endOfFrame.Remove(action);
				action();
			}
			Scene.RunDestroys();
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour mb in Scene.Behaviours()) {
				if (!mb.started && mb.isActiveAndEnabled && !mb.destroyed) {
					mb.started = true;
					Messages.Call(mb, "Start");
				}
			}
		}

		static void Run(string message)
		{
			foreach (MonoBehaviour mb in Scene.Behaviours()) {
				if (mb.started && mb.isActiveAndEnabled && !mb.destroyed) {
					Messages.Call(mb, message);
				}
			}
		}

		static void Resume()
		{
			List<Coroutine> ready = new List<Coroutine>();
			foreach (GameObject go in Scene.AllGameObjects(false)) {
				foreach (Component c in go.components) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null) {
						ready.AddRange(mb.coroutines.FindAll(co => co.Ready()));
					}
				}
			}
			foreach (Coroutine co in ready) {
				if (!co.done && co.owner.gameObject.activeInHierarchy) {
					co.Step();
				}
			}
		}
	}

	public static class Time
	{
		static float m_DeltaTime;
		static float m_Time;
		internal static bool inFixedStep;

		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float fixedTime;
		public static float realtimeSinceStartup;
		public static int frameCount;

		// Inside FixedUpdate the step is the fixed one, as the engine reports it.
		public static float deltaTime {
			get { return inFixedStep ? fixedDeltaTime : m_DeltaTime; }
			internal set { m_DeltaTime = value; }
		}

		public static float time {
			get { return inFixedStep ? fixedTime : m_Time; }
			internal set { m_Time = value; }
		}
	}
}
