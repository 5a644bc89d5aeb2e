/*
 * Enumerates link kinds: jump, fall, runoff, move, ladder and stair on or off, and undefined.
 */
namespace Astar {
	public enum LinkType {
		Jump,
		Fall,
		Runoff,
		Move,
		LadderOff,
		LadderOn,
		StairOn,
		StairOff,
		Undefined
	}
}
