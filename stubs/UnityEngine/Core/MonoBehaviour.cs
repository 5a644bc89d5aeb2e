// Stand-in for Unity's UnityEngine.MonoBehaviour: the base of the game's scripts, with
// coroutines run by the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Starting a coroutine runs its routine at once up to the first yield and keeps it in the
	/// owner's list, and the frame loop resumes it after Update once its wait is over. A yielded
	/// IEnumerator starts a nested coroutine that the parent waits on, and Stop marks the coroutine
	/// done and drops it from the list.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return StartCoroutine(routine, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator routine = (IEnumerator)Messages.Invoke(this, methodName, value, value != null);
			return StartCoroutine(routine, methodName);
		}

		Coroutine StartCoroutine(IEnumerator routine, string methodName)
		{
			if (!gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine coroutine = new Coroutine(this, routine, methodName);
			coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		public void StopCoroutine(IEnumerator routine)
		{
			coroutines.FindAll(c => c.routine == routine).ForEach(c => c.Stop());
		}

		public void StopCoroutine(string methodName)
		{
			coroutines.FindAll(c => c.methodName == methodName).ForEach(c => c.Stop());
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray()) {
				c.Stop();
			}
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// A running coroutine: the frame loop resumes it when what it yielded is over.
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal readonly string methodName;
		internal bool done;
		object waitFor;
		float resumeTime;
		int yieldFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			this.routine = routine;
			this.methodName = methodName;
		}

		internal void Stop()
		{
			done = true;
			owner.coroutines.Remove(this);
		}

		// Runs the routine to its next yield and notes what it waits for.
		internal void Step()
		{
			bool more;
			try {
				more = routine.MoveNext();
			} catch (Exception e) {
				Debug.LogException(e);
				more = false;
			}
			if (!more || done) {
				Stop();
				return;
			}
			waitFor = routine.Current;
			yieldFrame = Time.frameCount;
			if (waitFor is WaitForSeconds) {
				resumeTime = Time.time + ((WaitForSeconds)waitFor).seconds;
			} else if (waitFor is IEnumerator) {
				waitFor = owner.StartCoroutine((IEnumerator)waitFor);
			}
		}

		// Resumed after Update, from the frame after the one it yielded in.
		internal bool Ready()
		{
			if (done || yieldFrame >= Time.frameCount) {
				return false;
			}
			if (waitFor is WaitForSeconds) {
				return Time.time >= resumeTime;
			}
			if (waitFor is Coroutine) {
				return ((Coroutine)waitFor).done;
			}
			return true;
		}
	}
}
