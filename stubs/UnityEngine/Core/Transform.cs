// Stand-in for Unity's UnityEngine.Transform: position, rotation and scale in a hierarchy of
// parents and children.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform m_Parent;
		[NonSerialized] internal List<Transform> children = new List<Transform>();
		internal Vector3 m_LocalPosition;
		internal Quaternion m_LocalRotation = Quaternion.identity;
		internal Vector3 m_LocalScale = Vector3.one;

		internal protected Transform()
		{
		}

		internal void TakeOver(Transform old)
		{
			m_Parent = old.m_Parent;
			children = old.children;
			m_LocalPosition = old.m_LocalPosition;
			m_LocalRotation = old.m_LocalRotation;
			m_LocalScale = old.m_LocalScale;
			foreach (Transform child in children) {
				child.m_Parent = this;
			}
			if (m_Parent != null) {
				m_Parent.children[m_Parent.children.IndexOf(old)] = this;
			}
		}

		public Vector3 localPosition {
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		public Quaternion localRotation {
			get { return m_LocalRotation; }
			set { m_LocalRotation = value; }
		}

		public Vector3 localScale {
			get { return m_LocalScale; }
			set { m_LocalScale = value; }
		}

		public Vector3 localEulerAngles {
			get { return m_LocalRotation.eulerAngles; }
			set { m_LocalRotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 position {
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 lossyScale {
			// This multiplies the local scales and ignores rotation, while Unity derives
			// lossyScale from the world matrix, so under a rotated parent with non-uniform scale
			// the two give different values.
			get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
		}

		public Vector3 up {
			get { return rotation * Vector3.up; }
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			return position + rotation * Vector3.Scale(lossyScale, point);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 scale = lossyScale;
			Vector3 local = Quaternion.Inverse(rotation) * (point - position);
			return new Vector3(Divide(local.x, scale.x), Divide(local.y, scale.y), Divide(local.z, scale.z));
		}

		static float Divide(float value, float by)
		{
			return by == 0f ? 0f : value / by;
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}

		public Vector3 InverseTransformDirection(Vector3 direction)
		{
			return Quaternion.Inverse(rotation) * direction;
		}

		public Transform parent {
			get { return m_Parent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform parent)
		{
			SetParent(parent, true);
		}

		// Keeping the world pose is what the parent setter does; false keeps the local values.
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			// As in the engine, a transform never goes under itself or its own children.
			if (parent == m_Parent || parent != null && parent.IsChildOf(this)) {
				return;
			}
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			Vector3 worldScale = lossyScale;
			bool wasActive = gameObject.activeInHierarchy;
			if (m_Parent == null) {
				Scene.roots.Remove(gameObject);
			} else {
				m_Parent.children.Remove(this);
			}
			m_Parent = parent;
			if (parent == null) {
				Scene.roots.Add(gameObject);
			} else {
				parent.children.Add(this);
			}
			if (worldPositionStays) {
				position = worldPosition;
				rotation = worldRotation;
				Vector3 parentScale = parent == null ? Vector3.one : parent.lossyScale;
				m_LocalScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
			}
			Scene.ActiveChanged(gameObject, wasActive);
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		// Finds a child by name or by a path of names; inactive children too.
		public Transform Find(string name)
		{
			string[] parts = name.Split(new char[] { '/' }, 2);
			foreach (Transform child in children) {
				if (child.name != parts[0]) {
					continue;
				}
				if (parts.Length == 1) {
					return child;
				}
				Transform found = child.Find(parts[1]);
				if (found != null) {
					return found;
				}
			}
			return null;
		}

		// The Unity 4 name of Find.
		public Transform FindChild(string name)
		{
			return Find(name);
		}

		public bool IsChildOf(Transform parent)
		{
			for (Transform t = this; t != null; t = t.m_Parent) {
				if (t == parent) {
					return true;
				}
			}
			return false;
		}

		public IEnumerator GetEnumerator()
		{
			// The loop walks a snapshot, so children detached inside a foreach are still visited,
			// whereas Unity's enumerator walks the live child list by index, where detaching
			// children during the loop skips some of them.
			return children.ToArray().GetEnumerator();
		}
	}

	// The space a game's raycast direction is given in.
	public enum Space
	{
		World,
		Self
	}
}
