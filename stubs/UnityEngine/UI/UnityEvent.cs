// Stand-in for Unity's UnityEngine.Events: the events of UI controls (a button's click, a
// slider's change) and the listeners the host or the game adds to them. Listeners added at run
// time are not copied by Instantiate, as in Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	public class UnityEvent
	{
		[NonSerialized] List<UnityAction> m_Calls = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			m_Calls.Add(call);
		}

		public void RemoveListener(UnityAction call)
		{
			m_Calls.Remove(call);
		}

		public void RemoveAllListeners()
		{
			m_Calls.Clear();
		}

		public void Invoke()
		{
			foreach (UnityAction call in m_Calls.ToArray()) {
				call();
			}
		}
	}

	[Serializable]
	public abstract class UnityEvent<T0>
	{
		[NonSerialized] List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call)
		{
			m_Calls.Add(call);
		}

		public void RemoveListener(UnityAction<T0> call)
		{
			m_Calls.Remove(call);
		}

		public void RemoveAllListeners()
		{
			m_Calls.Clear();
		}

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> call in m_Calls.ToArray()) {
				call(arg0);
			}
		}
	}
}
