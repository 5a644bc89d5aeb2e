// Stand-in for PlayMaker's action attributes: editor hints on actions and their fields (category,
// variable hints, required fields, sliders, sections). Nothing reads them at run time.
using System;

namespace HutongGames.PlayMaker
{
	/// <summary>
	/// PlayMaker's ActionCategory has many more categories; this stub keeps only these six.
	/// </summary>
	public enum ActionCategory
	{
		Audio,
		GameObject,
		ScriptControl,
		StateMachine,
		Time,
		Transform
	}

	/// <summary>
	/// PlayMaker's UIHint has many more hints than these two.
	/// </summary>
	public enum UIHint
	{
		Variable,
		Layer
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActionCategoryAttribute : Attribute
	{
		public ActionCategoryAttribute(string category)
		{
		}

		public ActionCategoryAttribute(ActionCategory category)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class UIHintAttribute : Attribute
	{
		public UIHintAttribute(UIHint hint)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RequiredFieldAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HasFloatSliderAttribute : Attribute
	{
		public HasFloatSliderAttribute(float minValue, float maxValue)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class CheckForComponentAttribute : Attribute
	{
		public CheckForComponentAttribute(Type type)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class ObjectTypeAttribute : Attribute
	{
		public ObjectTypeAttribute(Type objectType)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Class)]
	public sealed class TitleAttribute : Attribute
	{
		public TitleAttribute(string text)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class ActionSectionAttribute : Attribute
	{
		public ActionSectionAttribute(string section)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class CompoundArrayAttribute : Attribute
	{
		public CompoundArrayAttribute(string name, string firstArrayName, string secondArrayName)
		{
		}
	}
}
