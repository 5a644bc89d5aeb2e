// Stand-in for Cinema Director's RevertInfo: an object, one of its members (a property, a field or a
// one-argument method) and the value that Revert() puts back by reflection.
using System.Reflection;
using UnityEngine;

namespace CinemaDirector.Helpers
{
	public class RevertInfo
	{
		private object instance;
		private string memberName;
		private object value;

		// The item that cached the state is not needed to put it back.
		public RevertInfo(MonoBehaviour monoBehaviour, object obj, string memberName, object value)
		{
			instance = obj;
			this.memberName = memberName;
			this.value = value;
		}

		public void Revert()
		{
			if (instance == null || (instance is Object && (Object)instance == null)) {
				return;
			}
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			System.Type type = instance.GetType();
			PropertyInfo property = type.GetProperty(memberName, flags);
			if (property != null) {
				property.SetValue(instance, value, null);
				return;
			}
			FieldInfo field = type.GetField(memberName, flags);
			if (field != null) {
				field.SetValue(instance, value);
				return;
			}
			foreach (MethodInfo method in type.GetMethods(flags)) {
				if (method.Name == memberName && method.GetParameters().Length == 1) {
					method.Invoke(instance, new object[] { value });
					return;
				}
			}
		}
	}
}
