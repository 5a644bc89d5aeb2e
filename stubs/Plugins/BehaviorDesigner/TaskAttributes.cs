// Stand-in for Behavior Designer's task attributes: the editor's task list and inspector read
// them; nothing reads them at run time.
using System;

namespace BehaviorDesigner.Runtime.Tasks
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class TaskCategoryAttribute : Attribute
	{
		public TaskCategoryAttribute(string category)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class TaskDescriptionAttribute : Attribute
	{
		public TaskDescriptionAttribute(string description)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class TaskIconAttribute : Attribute
	{
		public TaskIconAttribute(string iconPath)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class HelpURLAttribute : Attribute
	{
		public HelpURLAttribute(string url)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RequiredFieldAttribute : Attribute
	{
	}
}
