// Stand-in for Unity's UnityEngine.GameObject: a node of the scene with its components, active
// state, tag and layer, finding, and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal Transform m_Transform;
		[NonSerialized] internal bool m_Active = true;
		// A root built as an asset (a prefab registered with Resources): outside the scene, never active.
		[NonSerialized] internal bool isAsset;

		/// <summary>
		/// A plain field, so any string is stored, while Unity throws on setting a tag that is not
		/// defined in the tag manager.
		/// </summary>
		public string tag = "Untagged";
		/// <summary>
		/// Any int is stored as the layer here, while Unity takes only layers 0 to 31.
		/// </summary>
		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			components.Add(m_Transform);
			Scene.roots.Add(this);
		}

		// A clone's node: no transform yet, outside the scene until its root is placed.
		internal GameObject(string name, bool bare)
		{
			this.name = name;
		}

		public Transform transform {
			get { return m_Transform; }
		}

		public GameObject gameObject {
			get { return this; }
		}

		public Rigidbody2D rigidbody2D {
			get { return GetComponent<Rigidbody2D>(); }
		}

		public Collider2D collider2D {
			get { return GetComponent<Collider2D>(); }
		}

		public bool activeSelf {
			get { return m_Active; }
		}

		public bool activeInHierarchy {
			get {
				if (!m_Active) {
					return false;
				}
				Transform parent = m_Transform.m_Parent;
				if (parent == null) {
					return !isAsset && !destroyed;
				}
				return parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (m_Active == value) {
				return;
			}
			bool before = activeInHierarchy;
			m_Active = value;
			Scene.ActiveChanged(this, before);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				foreach (Type required in new Type[] { require.m_Type0, require.m_Type1, require.m_Type2 }) {
					if (required != null && GetComponent(required) == null) {
						AddComponent(required);
					}
				}
			}
			if (typeof(Transform).IsAssignableFrom(type)) {
				return ReplaceTransform(type);
			}
			Component component = (Component)Activator.CreateInstance(type, true);
			component.m_GameObject = this;
			Serializer.FillDefaults(component);
			components.Add(component);
			if (activeInHierarchy) {
				Scene.Activate(component);
			}
			return component;
		}

		// The Unity 4 form: the script class named, from the loaded assemblies.
		public Component AddComponent(string className)
		{
			foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies()) {
				foreach (Type type in assembly.GetTypes()) {
					if (type.Name == className && typeof(Component).IsAssignableFrom(type)) {
						return AddComponent(type);
					}
				}
			}
			Debug.LogError("AddComponent: script '" + className + "' not found");
			return null;
		}

		// A RectTransform takes the place of the plain Transform, keeping its pose and hierarchy.
		Component ReplaceTransform(Type type)
		{
			if (m_Transform.GetType() == type) {
				return m_Transform;
			}
			Transform old = m_Transform;
			Transform replacement = (Transform)Activator.CreateInstance(type, true);
			replacement.m_GameObject = this;
			replacement.TakeOver(old);
			components[components.IndexOf(old)] = replacement;
			m_Transform = replacement;
			return replacement;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) {
				if (c is T && !c.destroyed) {
					return (T)(object)c;
				}
			}
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) {
				if (type.IsInstanceOfType(c) && !c.destroyed) {
					return c;
				}
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components) {
				if (c is T && !c.destroyed) {
					found.Add((T)(object)c);
				}
			}
			return found.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T[] found = GetComponentsInChildren<T>(false);
			return found.Length > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			CollectInChildren(found, includeInactive);
			return found.ToArray();
		}

		void CollectInChildren<T>(List<T> found, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) {
				return;
			}
			found.AddRange(GetComponents<T>());
			foreach (Transform child in m_Transform.children.ToArray()) {
				child.gameObject.CollectInChildren(found, includeInactive);
			}
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = m_Transform; t != null; t = t.m_Parent) {
				if (!t.gameObject.activeInHierarchy) {
					continue;
				}
				T found = t.gameObject.GetComponent<T>();
				if (found != null) {
					return found;
				}
			}
			return default(T);
		}

		public void SendMessage(string methodName)
		{
			Messages.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			Messages.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			Messages.Send(this, methodName, null, false, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Messages.Send(this, methodName, value, true, options);
		}

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			bool received = false;
			foreach (GameObject go in Scene.Hierarchy(this, false)) {
				received |= Messages.Send(go, methodName, parameter, true, SendMessageOptions.DontRequireReceiver);
			}
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
			}
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/")) {
				// A leading '/' starts at a root; otherwise the first part may be any object.
				string[] parts = name.TrimStart('/').Split(new char[] { '/' }, 2);
				IEnumerable<GameObject> starts = name.StartsWith("/") ? Scene.roots.ToArray() : Scene.AllGameObjects(false);
				foreach (GameObject go in starts) {
					if (go.name != parts[0] || !go.activeInHierarchy) {
						continue;
					}
					// "/name" alone is the root itself.
					Transform found = parts.Length > 1 ? go.transform.Find(parts[1]) : go.transform;
					if (found != null && found.gameObject.activeInHierarchy) {
						return found.gameObject;
					}
				}
				return null;
			}
			foreach (GameObject go in Scene.AllGameObjects(false)) {
				if (go.name == name) {
					return go;
				}
			}
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			return FindGameObjectWithTag(tag);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] found = FindGameObjectsWithTag(tag);
			return found.Length > 0 ? found[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined gives an empty array in this stub, unlike Unity, which
			// throws for it.
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Scene.AllGameObjects(false)) {
				if (go.tag == tag) {
					found.Add(go);
				}
			}
			return found.ToArray();
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}
}
