// Stand-in for the Unity engine's message calls: Awake, Update, SendMessage and the rest find a
// script's method by name through reflection, private ones and those of base classes too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		static Dictionary<Type, Dictionary<string, MethodInfo[]>> cache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

		// The methods of that name with 0 or 1 parameters, declared on the most derived class that has one.
		static MethodInfo[] Find(Type type, string name)
		{
			Dictionary<string, MethodInfo[]> byName;
			if (!cache.TryGetValue(type, out byName)) {
				byName = new Dictionary<string, MethodInfo[]>();
				cache[type] = byName;
			}
			MethodInfo[] found;
			if (byName.TryGetValue(name, out found)) {
				return found;
			}
			found = new MethodInfo[0];
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				List<MethodInfo> declared = new List<MethodInfo>();
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) {
						declared.Add(m);
					}
				}
				if (declared.Count > 0) {
					found = declared.ToArray();
					break;
				}
			}
			byName[name] = found;
			return found;
		}

		static MethodInfo Pick(MethodInfo[] methods, object value, bool hasValue)
		{
			MethodInfo none = null;
			MethodInfo one = null;
			foreach (MethodInfo m in methods) {
				ParameterInfo[] parameters = m.GetParameters();
				if (parameters.Length == 0) {
					none = m;
				} else if (value == null ? !parameters[0].ParameterType.IsValueType : parameters[0].ParameterType.IsInstanceOfType(value)) {
					one = m;
				}
			}
			if (hasValue) {
				return one ?? none;
			}
			return none ?? one;
		}

		// Calls the method and returns what it returns; a method that returns IEnumerator runs as a
		// coroutine, as Start and the other messages may.
		internal static object Invoke(Component target, string name, object value, bool hasValue)
		{
			MethodInfo method = Pick(Find(target.GetType(), name), value, hasValue);
			if (method == null) {
				return null;
			}
			object[] args = method.GetParameters().Length == 0 ? new object[0] : new object[] { value };
			try {
				return method.Invoke(target, args);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		internal static bool Call(Component target, string name, object value, bool hasValue)
		{
			MonoBehaviour mb = target as MonoBehaviour;
			if (mb == null || Find(target.GetType(), name).Length == 0) {
				return false;
			}
			object result = Invoke(target, name, value, hasValue);
			if (result is IEnumerator && mb.gameObject.activeInHierarchy) {
				mb.StartCoroutine((IEnumerator)result);
			}
			return true;
		}

		internal static bool Call(Component target, string name)
		{
			return Call(target, name, null, false);
		}

		internal static bool Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray()) {
				if (!c.destroyed) {
					received |= Call(c, name, value, hasValue);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("SendMessage " + name + " has no receiver!");
			}
			return received;
		}
	}
}
