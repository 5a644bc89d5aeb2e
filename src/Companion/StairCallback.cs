/*
 * Declares a parameterless void delegate type named for stairs.
 */
namespace Companion {
	public delegate void StairCallback();
}
