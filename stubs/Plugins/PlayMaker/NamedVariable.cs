// Stand-in for PlayMaker's FSM variable types: a value with a name. A variable the designer left
// empty (UseVariable with no name) is None. Plain values convert to a variable implicitly, as the
// actions' Reset() and a layout set them.
using System;
using UnityEngine;

namespace HutongGames.PlayMaker
{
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
	public class FsmFloat : NamedVariable
	{
		[SerializeField] float value;

		public float Value {
			get { return value; }
			set { this.value = value; }
		}

		public static implicit operator FsmFloat(float value)
		{
			return new FsmFloat { Value = value };
		}
	}

	[Serializable]
	public class FsmInt : NamedVariable
	{
		[SerializeField] int value;

		public int Value {
			get { return value; }
			set { this.value = value; }
		}

		public static implicit operator FsmInt(int value)
		{
			return new FsmInt { Value = value };
		}
	}

	[Serializable]
	public class FsmBool : NamedVariable
	{
		[SerializeField] bool value;

		public bool Value {
			get { return value; }
			set { this.value = value; }
		}

		public static implicit operator FsmBool(bool value)
		{
			return new FsmBool { Value = value };
		}
	}

	[Serializable]
	public class FsmString : NamedVariable
	{
		[SerializeField] string value = "";

		public string Value {
			get { return value; }
			set { this.value = value; }
		}

		public static implicit operator FsmString(string value)
		{
			return new FsmString { Value = value };
		}
	}

	[Serializable]
	public class FsmVector2 : NamedVariable
	{
		[SerializeField] Vector2 value;

		public Vector2 Value {
			get { return value; }
			set { this.value = value; }
		}

		public static implicit operator FsmVector2(Vector2 value)
		{
			return new FsmVector2 { Value = value };
		}
	}

	[Serializable]
	public class FsmVector3 : NamedVariable
	{
		[SerializeField] Vector3 value;

		public Vector3 Value {
			get { return value; }
			set { this.value = value; }
		}

		public static implicit operator FsmVector3(Vector3 value)
		{
			return new FsmVector3 { Value = value };
		}
	}

	[Serializable]
	public class FsmColor : NamedVariable
	{
		[SerializeField] Color value;

		public Color Value {
			get { return value; }
			set { this.value = value; }
		}

		public static implicit operator FsmColor(Color value)
		{
			return new FsmColor { Value = value };
		}
	}

	[Serializable]
	public class FsmGameObject : NamedVariable
	{
		[SerializeField] GameObject value;

		public GameObject Value {
			get { return value; }
			set { this.value = value; }
		}

		public static implicit operator FsmGameObject(GameObject value)
		{
			return new FsmGameObject { Value = value };
		}
	}

	[Serializable]
	public class FsmObject : NamedVariable
	{
		[SerializeField] UnityEngine.Object value;

		public UnityEngine.Object Value {
			get { return value; }
			set { this.value = value; }
		}

		public static implicit operator FsmObject(UnityEngine.Object value)
		{
			return new FsmObject { Value = value };
		}
	}
}
