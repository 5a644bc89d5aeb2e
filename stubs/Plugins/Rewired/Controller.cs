// Stand-in for Rewired's Controller and ControllerType: a device the host names and reports as
// the last one used.
namespace Rewired
{
	public enum ControllerType
	{
		Joystick
	}

	public class Controller
	{
		public readonly string name;
		public readonly ControllerType type;

		public Controller(string name, ControllerType type)
		{
			this.name = name;
			this.type = type;
		}
	}
}
