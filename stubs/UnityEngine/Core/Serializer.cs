// Stand-in for the Unity engine's serializer: the defaults it gives a new script's fields, and
// Instantiate, which copies an object's serialized fields onto a fresh copy of its hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Serializer
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static bool IsEngine(Type type)
		{
			return type.Assembly == typeof(Object).Assembly;
		}

		// [Serializable] on the class or a base: a library's data classes (FSM actions, tree tasks)
		// derive from its [Serializable] bases, and the library stores them with the object.
		static bool IsSerializableClass(Type type)
		{
			if (!type.IsClass || typeof(Delegate).IsAssignableFrom(type) || type.IsGenericType
				|| (type.Namespace != null && type.Namespace.StartsWith("System"))) {
				return false;
			}
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType) {
				if (t.IsSerializable) {
					return true;
				}
			}
			return false;
		}

		static bool IsSerializableType(Type type)
		{
			// Arrays or lists whose elements are themselves arrays or lists count as serializable
			// here, unlike Unity, which skips fields such as int[][] or List<List<int>>.
			if (type.IsArray) {
				return type.GetArrayRank() == 1 && IsSerializableType(type.GetElementType());
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				return IsSerializableType(type.GetGenericArguments()[0]);
			}
			return type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type)
				|| (type.IsValueType && !type.IsGenericType) || IsSerializableClass(type);
		}

		// Public or [SerializeField], not [NonSerialized], static or readonly, of a type Unity stores.
		static bool IsSerialized(FieldInfo field)
		{
			if (field.IsNotSerialized || field.IsInitOnly || field.IsLiteral) {
				return false;
			}
			if (IsEngine(field.DeclaringType)) {
				return true;
			}
			return (field.IsPublic || field.IsDefined(typeof(SerializeField), true)) && IsSerializableType(field.FieldType);
		}

		static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType) {
				foreach (FieldInfo field in t.GetFields(Fields)) {
					if (IsSerialized(field)) {
						yield return field;
					}
				}
			}
		}

		// Empty strings, lists and arrays, and instances of [Serializable] classes where a field is null.
		internal static void FillDefaults(object target)
		{
			FillDefaults(target, 0);
		}

		static void FillDefaults(object target, int depth)
		{
			// Filling stops after eight levels of nested [Serializable] objects (depths 0 to 7),
			// while Unity's serialization depth limit is ten.
			if (depth > 7) {
				return;
			}
			foreach (FieldInfo field in SerializedFields(target.GetType())) {
				if (IsEngine(field.DeclaringType)) {
					continue;
				}
				Type type = field.FieldType;
				object value = field.GetValue(target);
				if (value == null) {
					if (type == typeof(string)) {
						value = "";
					} else if (type.IsArray) {
						value = Array.CreateInstance(type.GetElementType(), 0);
					} else if (type.IsGenericType) {
						value = Activator.CreateInstance(type);
					} else if (type == typeof(AnimationCurve)) {
						value = new AnimationCurve();
					} else if (IsSerializableClass(type) && !type.IsAbstract && !typeof(Object).IsAssignableFrom(type)
						&& type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null) {
						value = Activator.CreateInstance(type, true);
					}
					field.SetValue(target, value);
				}
				if (value != null && IsSerializableClass(value.GetType()) && !(value is Object)) {
					FillDefaults(value, depth + 1);
				}
			}
		}

		internal static Object Instantiate(Object original)
		{
			Component component = original as Component;
			GameObject go = component != null ? component.gameObject : original as GameObject;
			if (go == null) {
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> sources = new List<Component>();
			GameObject root = CloneTree(go, null, map, sources);
			foreach (Component source in sources) {
				CopyFields(source, map[source], map);
			}
			root.name = go.name + "(Clone)";
			Scene.roots.Add(root);
			if (root.activeInHierarchy) {
				Scene.ActiveChanged(root, false);
			}
			return (Object)map[original];
		}

		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Component component = original as Component;
			GameObject go = component != null ? component.gameObject : original as GameObject;
			if (go != null) {
				// The pose is set before the clone wakes, as the engine does; the clone is a root, so
				// its local pose is the world pose given.
				Vector3 keptPosition = go.transform.m_LocalPosition;
				Quaternion keptRotation = go.transform.m_LocalRotation;
				go.transform.m_LocalPosition = position;
				go.transform.m_LocalRotation = rotation;
				try {
					return Instantiate(original);
				} finally {
					go.transform.m_LocalPosition = keptPosition;
					go.transform.m_LocalRotation = keptRotation;
				}
			}
			return Instantiate(original);
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map, List<Component> sources)
		{
			GameObject copy = new GameObject(source.name, true);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.m_Active = source.activeSelf;
			map[source] = copy;
			foreach (Component c in source.components) {
				if (c.destroyed) {
					continue;
				}
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.m_GameObject = copy;
				copy.components.Add(cc);
				map[c] = cc;
				sources.Add(c);
				if (c is Transform) {
					copy.m_Transform = (Transform)cc;
				}
			}
			copy.m_Transform.m_Parent = parent;
			if (parent != null) {
				parent.children.Add(copy.m_Transform);
			}
			foreach (Transform child in source.transform.children) {
				CloneTree(child.gameObject, copy.m_Transform, map, sources);
			}
			return copy;
		}

		static void CopyFields(object source, object target, Dictionary<object, object> map)
		{
			foreach (FieldInfo field in SerializedFields(source.GetType())) {
				object copy;
				if (TryCopy(field.GetValue(source), IsEngine(field.DeclaringType), map, out copy)) {
					field.SetValue(target, copy);
				}
			}
		}

		// Objects of the copied hierarchy become their copies; others stay shared. Lists, arrays and
		// [Serializable] instances are copied; other classes only in the engine's own state.
		static bool TryCopy(object value, bool byReference, Dictionary<object, object> map, out object copy)
		{
			copy = value;
			if (value == null || value is string || value.GetType().IsValueType) {
				return true;
			}
			object mapped;
			if (map.TryGetValue(value, out mapped)) {
				copy = mapped;
				return true;
			}
			if (value is Object) {
				return true;
			}
			Type type = value.GetType();
			if (type.IsArray) {
				Array array = (Array)value;
				Array newArray = Array.CreateInstance(type.GetElementType(), array.Length);
				map[value] = newArray;
				for (int i = 0; i < array.Length; i++) {
					object element;
					TryCopy(array.GetValue(i), true, map, out element);
					newArray.SetValue(element, i);
				}
				copy = newArray;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				IList newList = (IList)Activator.CreateInstance(type);
				map[value] = newList;
				foreach (object item in (IList)value) {
					object element;
					TryCopy(item, true, map, out element);
					newList.Add(element);
				}
				copy = newList;
				return true;
			}
			// The copy takes the value's runtime class, so a subclass instance stays a subclass,
			// whereas Unity stores a plain [Serializable] field by its declared type.
			if (IsSerializableClass(type)) {
				object instance = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(type, true)
					: System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
				// Registering the copy before its fields are copied makes shared and cyclic
				// references point at one copy, unlike Unity, which serializes such classes inline
				// so that two fields sharing an instance get separate copies.
				map[value] = instance;
				CopyFields(value, instance, map);
				copy = instance;
				return true;
			}
			return byReference;
		}
	}
}
