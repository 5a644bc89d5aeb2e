// Stand-in for the part of PlayMaker's action data that lets an FSM be instantiated: the game's
// actions are not [Serializable], so the engine's Instantiate copies an FSM's states but leaves
// their actions shared with the original. When the copy is initialized, each such action is
// copied here as the engine copies serialized data: serialized fields deep-copied, the original
// FSM's variables replaced by the copy's, references into the original hierarchy by the clone's.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	internal class ActionCopier
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		readonly Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);

		internal ActionCopier(Fsm original, Fsm copy)
		{
			List<NamedVariable> from = original.Variables.variables;
			List<NamedVariable> to = copy.Variables.variables;
			for (int i = 0; i < from.Count && i < to.Count; i++) {
				map[from[i]] = to[i];
			}
			if (original.owner == null) {
				return;
			}
			// The clone's root stands for the original object as many levels above its FSM.
			Transform cloneRoot = copy.GameObject.transform;
			Transform originalRoot = original.GameObject.transform;
			while (cloneRoot.parent != null && originalRoot != null) {
				cloneRoot = cloneRoot.parent;
				originalRoot = originalRoot.parent;
			}
			if (originalRoot != null) {
				MapHierarchy(originalRoot, cloneRoot);
			}
		}

		void MapHierarchy(Transform from, Transform to)
		{
			map[from.gameObject] = to.gameObject;
			Component[] fromComponents = from.gameObject.GetComponents<Component>();
			Component[] toComponents = to.gameObject.GetComponents<Component>();
			for (int i = 0; i < fromComponents.Length && i < toComponents.Length; i++) {
				map[fromComponents[i]] = toComponents[i];
			}
			for (int i = 0; i < from.childCount && i < to.childCount; i++) {
				MapHierarchy(from.GetChild(i), to.GetChild(i));
			}
		}

		internal FsmStateAction Copy(FsmStateAction action)
		{
			return (FsmStateAction)CopyValue(action);
		}

		object CopyValue(object value)
		{
			if (value == null || value is string || value.GetType().IsValueType) {
				return value;
			}
			object mapped;
			if (map.TryGetValue(value, out mapped)) {
				return mapped;
			}
			Type type = value.GetType();
			if (type.IsArray) {
				Array array = (Array)value;
				Array newArray = Array.CreateInstance(type.GetElementType(), array.Length);
				map[value] = newArray;
				for (int i = 0; i < array.Length; i++) {
					newArray.SetValue(CopyValue(array.GetValue(i)), i);
				}
				return newArray;
			}
			// Objects outside the cloned hierarchy and non-serialized classes stay shared.
			if (value is UnityEngine.Object || !(value is FsmStateAction || type.IsSerializable)) {
				return value;
			}
			object copy = type.GetConstructor(Fields & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true)
				: RuntimeHelpers.GetUninitializedObject(type);
			map[value] = copy;
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType) {
				foreach (FieldInfo field in t.GetFields(Fields)) {
					if (FsmStateAction.IsSerialized(field)) {
						field.SetValue(copy, CopyValue(field.GetValue(value)));
					}
				}
			}
			return copy;
		}
	}
}
