// Stand-in for Behavior Designer's Shared* variables: the types the game's tasks and scripts use,
// each made from its plain value (a task field's initializer, or as the editor would).
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
	[Serializable]
	public class SharedBool : SharedVariable<bool>
	{
		public static implicit operator SharedBool(bool value)
		{
			return new SharedBool { mValue = value };
		}
	}

	[Serializable]
	public class SharedInt : SharedVariable<int>
	{
		public static implicit operator SharedInt(int value)
		{
			return new SharedInt { mValue = value };
		}
	}

	[Serializable]
	public class SharedFloat : SharedVariable<float>
	{
		public static implicit operator SharedFloat(float value)
		{
			return new SharedFloat { mValue = value };
		}
	}

	[Serializable]
	public class SharedString : SharedVariable<string>
	{
		public static implicit operator SharedString(string value)
		{
			return new SharedString { mValue = value };
		}
	}

	[Serializable]
	public class SharedVector2 : SharedVariable<Vector2>
	{
		public static implicit operator SharedVector2(Vector2 value)
		{
			return new SharedVector2 { mValue = value };
		}
	}

	/// <summary>
	/// Unlike Behavior Designer's SharedVector3, this stub has no implicit conversion from Vector3,
	/// so a plain Vector3 cannot initialize such a field.
	/// </summary>
	[Serializable]
	public class SharedVector3 : SharedVariable<Vector3>
	{
	}

	[Serializable]
	public class SharedTransform : SharedVariable<Transform>
	{
		public static implicit operator SharedTransform(Transform value)
		{
			return new SharedTransform { mValue = value };
		}
	}

	[Serializable]
	public class SharedGameObject : SharedVariable<GameObject>
	{
		public static implicit operator SharedGameObject(GameObject value)
		{
			return new SharedGameObject { mValue = value };
		}
	}
}
