using System;

namespace BehaviorDesigner.Runtime.Tasks.Advanced.Flip
{
	/// <summary>
	/// Flips the sprite to the local scale position.
	/// </summary>
	[TaskCategory("Advanced/Flipper"), TaskDescription("Update the flipper based on the current local scale")]
	public class UpdateDirection : Action
	{
		Flipper flip;

		public override void OnAwake()
		{
			flip = GetComponent<Flipper>();
		}

		/// <summary>
		/// Always succeeds, even when no Flipper is on the object, so a tree never stalls here.
		/// </summary>
		public override TaskStatus OnUpdate()
		{
			if (flip != null)
				flip.UpdateDirection();

			return TaskStatus.Success;
		}
	}
}
