// Stand-in for PlayMaker's action attributes: editor hints on actions and their fields (category,
// variable hints, required fields, sliders, sections). They hold their values and do nothing at
// run time.
using System;

namespace HutongGames.PlayMaker
{
	public enum ActionCategory
	{
		Audio,
		GameObject,
		ScriptControl,
		StateMachine,
		Time,
		Transform
	}

	public enum UIHint
	{
		Variable,
		Layer
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActionCategoryAttribute : Attribute
	{
		readonly string category;

		public ActionCategoryAttribute(string category)
		{
			this.category = category;
		}

		public ActionCategoryAttribute(ActionCategory category)
		{
			this.category = category.ToString();
		}

		public string Category {
			get { return category; }
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class UIHintAttribute : Attribute
	{
		readonly UIHint hint;

		public UIHintAttribute(UIHint hint)
		{
			this.hint = hint;
		}

		public UIHint Hint {
			get { return hint; }
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RequiredFieldAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HasFloatSliderAttribute : Attribute
	{
		readonly float minValue;
		readonly float maxValue;

		public HasFloatSliderAttribute(float minValue, float maxValue)
		{
			this.minValue = minValue;
			this.maxValue = maxValue;
		}

		public float MinValue {
			get { return minValue; }
		}

		public float MaxValue {
			get { return maxValue; }
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class CheckForComponentAttribute : Attribute
	{
		readonly Type type;

		public CheckForComponentAttribute(Type type)
		{
			this.type = type;
		}

		public Type Type0 {
			get { return type; }
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class ObjectTypeAttribute : Attribute
	{
		readonly Type objectType;

		public ObjectTypeAttribute(Type objectType)
		{
			this.objectType = objectType;
		}

		public Type ObjectType {
			get { return objectType; }
		}
	}

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Class)]
	public sealed class TitleAttribute : Attribute
	{
		readonly string text;

		public TitleAttribute(string text)
		{
			this.text = text;
		}

		public string Text {
			get { return text; }
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class ActionSectionAttribute : Attribute
	{
		readonly string section;

		public ActionSectionAttribute(string section)
		{
			this.section = section;
		}

		public string Section {
			get { return section; }
		}
	}

	// Two arrays edited as one list of pairs.
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class CompoundArrayAttribute : Attribute
	{
		readonly string name;
		readonly string firstArrayName;
		readonly string secondArrayName;

		public CompoundArrayAttribute(string name, string firstArrayName, string secondArrayName)
		{
			this.name = name;
			this.firstArrayName = firstArrayName;
			this.secondArrayName = secondArrayName;
		}

		public string Name {
			get { return name; }
		}

		public string FirstArrayName {
			get { return firstArrayName; }
		}

		public string SecondArrayName {
			get { return secondArrayName; }
		}
	}
}
