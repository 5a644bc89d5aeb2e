// Stand-in for Behavior Designer's SharedVariable: a value that a behavior and its tasks share.
// A task field holding a variable with a Name is bound to the behavior's variable of that name.
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
	[Serializable]
	public abstract class SharedVariable
	{
		[SerializeField] string mName;

		public string Name {
			get { return mName; }
			set { mName = value; }
		}

		public abstract object GetValue();

		public abstract void SetValue(object value);
	}

	[Serializable]
	public abstract class SharedVariable<T> : SharedVariable
	{
		[SerializeField] protected T mValue;

		public T Value {
			get { return mValue; }
			set { mValue = value; }
		}

		public override object GetValue()
		{
			return mValue;
		}

		public override void SetValue(object value)
		{
			mValue = (T)value;
		}

		public override string ToString()
		{
			return mValue == null ? "null" : mValue.ToString();
		}
	}
}
