// Stand-in for the scene that the Unity engine keeps: its root objects, the Awake/OnEnable/
// OnDisable of objects as they turn active or inactive, scene loading and deferred destroys.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class Scene
	{
		internal static List<GameObject> roots = new List<GameObject>();
		// While a level is built, objects wake only once the whole level stands, as in a scene load.
		internal static bool loading;
		static List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();

		// Depth first, parents before children; inactive objects only when asked.
		internal static List<GameObject> Hierarchy(GameObject top, bool includeInactive)
		{
			List<GameObject> found = new List<GameObject>();
			Collect(top, includeInactive, found);
			return found;
		}

		static void Collect(GameObject go, bool includeInactive, List<GameObject> found)
		{
			if (!includeInactive && !go.activeInHierarchy) {
				return;
			}
			found.Add(go);
			foreach (Transform child in go.transform.children.ToArray()) {
				Collect(child.gameObject, includeInactive, found);
			}
		}

		internal static List<GameObject> AllGameObjects(bool includeInactive)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject root in roots.ToArray()) {
				Collect(root, includeInactive, found);
			}
			return found;
		}

		// Active scripts of the scene, in hierarchy order.
		internal static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (GameObject go in AllGameObjects(false)) {
				foreach (Component c in go.components) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.destroyed && mb.enabled && mb.awoken) {
						found.Add(mb);
					}
				}
			}
			return found;
		}

		internal static void Activate(Component component)
		{
			if (loading || component.destroyed) {
				return;
			}
			if (!component.awoken) {
				component.awoken = true;
				Messages.Call(component, "Awake");
			}
			Behaviour behaviour = component as Behaviour;
			if (behaviour != null && behaviour.enabled && !component.destroyed) {
				Messages.Call(component, "OnEnable");
			}
		}

		internal static void ActiveChanged(GameObject go, bool wasActive)
		{
			bool active = go.activeInHierarchy;
			if (active == wasActive) {
				return;
			}
			Toggle(go, active);
		}

		// The object and the children that follow it in or out of the active hierarchy.
		static void Toggle(GameObject go, bool active)
		{
			foreach (Component c in go.components.ToArray()) {
				if (active) {
					Activate(c);
				} else {
					Deactivate(c);
				}
			}
			foreach (Transform child in go.transform.children.ToArray()) {
				if (child.gameObject.activeSelf) {
					Toggle(child.gameObject, active);
				}
			}
		}

		static void Deactivate(Component component)
		{
			Behaviour behaviour = component as Behaviour;
			if (behaviour != null && behaviour.enabled && component.awoken) {
				Messages.Call(component, "OnDisable");
			}
			MonoBehaviour mb = component as MonoBehaviour;
			if (mb != null) {
				mb.StopAllCoroutines();
			}
		}

		// Builds a level with the host's builder, then wakes what it made.
		internal static void Build(Action builder)
		{
			List<GameObject> before = new List<GameObject>(roots);
			loading = true;
			try {
				builder();
			} finally {
				loading = false;
			}
			foreach (GameObject root in roots.ToArray()) {
				if (before.Contains(root)) {
					continue;
				}
				foreach (GameObject go in Hierarchy(root, false)) {
					foreach (Component c in go.components.ToArray()) {
						Activate(c);
					}
				}
			}
		}

		internal static void DestroyLater(Object obj, float delay)
		{
			pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void RunDestroys()
		{
			foreach (KeyValuePair<Object, float> pending in pendingDestroys.ToArray()) {
				if (pending.Value <= Time.time) {
					pendingDestroys.Remove(pending);
					if (pending.Key) {
						DestroyNow(pending.Key);
					}
				}
			}
		}

		internal static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null) {
				bool active = go.activeInHierarchy;
				foreach (GameObject each in Hierarchy(go, true)) {
					// A child that an OnDestroy above it has moved out of the hierarchy lives on.
					if (!each.transform.IsChildOf(go.transform)) {
						continue;
					}
					foreach (Component c in each.components.ToArray()) {
						if (active && each.activeInHierarchy) {
							Deactivate(c);
						}
						Finish(c);
					}
				}
				foreach (GameObject each in Hierarchy(go, true)) {
					foreach (Component c in each.components) {
						c.destroyed = true;
					}
					each.destroyed = true;
				}
				if (go.transform.m_Parent != null) {
					go.transform.m_Parent.children.Remove(go.transform);
				}
				roots.Remove(go);
				return;
			}
			Component component = obj as Component;
			if (component != null) {
				if (component.gameObject.activeInHierarchy) {
					Deactivate(component);
				}
				Finish(component);
				component.destroyed = true;
				component.gameObject.components.Remove(component);
				return;
			}
			obj.destroyed = true;
		}

		static void Finish(Component c)
		{
			if (c.awoken) {
				Messages.Call(c, "OnDestroy");
			}
		}
	}
}
