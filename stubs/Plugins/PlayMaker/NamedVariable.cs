// Stand-in for PlayMaker's FSM variable types: a value with a name. A variable the designer left
// empty (UseVariable with no name) is None. Plain values convert to a variable implicitly, as the
// actions' Reset() and a layout set them.
using System;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	/// <summary>
	/// Holds FSM variables as a name plus a typed value. In this stub, FsmVector3 and FsmObject
	/// have no implicit conversion from a plain value, unlike PlayMaker, where both have one.
	/// </summary>
	[Serializable]
	public abstract class NamedVariable
	{
		[SerializeField] string name = "";
		[SerializeField] bool useVariable;

		public string Name {
			get { return name; }
			set { name = value; }
		}

		public bool UseVariable {
			get { return useVariable; }
			set { useVariable = value; }
		}

		public bool IsNone {
			get { return useVariable && string.IsNullOrEmpty(name); }
		}
	}

	[Serializable]
	public abstract class NamedVariable<T> : NamedVariable
	{
		[SerializeField] T value;

		public T Value {
			get { return value; }
			set { this.value = value; }
		}
	}

	[Serializable]
	public class FsmFloat : NamedVariable<float>
	{
		public static implicit operator FsmFloat(float value)
		{
			return new FsmFloat { Value = value };
		}
	}

	[Serializable]
	public class FsmInt : NamedVariable<int>
	{
		public static implicit operator FsmInt(int value)
		{
			return new FsmInt { Value = value };
		}
	}

	[Serializable]
	public class FsmBool : NamedVariable<bool>
	{
		public static implicit operator FsmBool(bool value)
		{
			return new FsmBool { Value = value };
		}
	}

	[Serializable]
	public class FsmString : NamedVariable<string>
	{
		public FsmString()
		{
			Value = "";
		}

		public static implicit operator FsmString(string value)
		{
			return new FsmString { Value = value };
		}
	}

	[Serializable]
	public class FsmVector2 : NamedVariable<Vector2>
	{
		public static implicit operator FsmVector2(Vector2 value)
		{
			return new FsmVector2 { Value = value };
		}
	}

	[Serializable]
	public class FsmVector3 : NamedVariable<Vector3>
	{
	}

	[Serializable]
	public class FsmColor : NamedVariable<Color>
	{
		public static implicit operator FsmColor(Color value)
		{
			return new FsmColor { Value = value };
		}
	}

	[Serializable]
	public class FsmGameObject : NamedVariable<GameObject>
	{
		public static implicit operator FsmGameObject(GameObject value)
		{
			return new FsmGameObject { Value = value };
		}
	}

	[Serializable]
	public class FsmObject : NamedVariable<UnityEngine.Object>
	{
	}
}
