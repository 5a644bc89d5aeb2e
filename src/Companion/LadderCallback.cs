/*
 * Declares a parameterless void delegate type named for ladders.
 */
using UnityEngine;

namespace Companion {
	public delegate void LadderCallback();
}
