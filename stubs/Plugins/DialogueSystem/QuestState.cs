// Stand-in for the Dialogue System's QuestState: the states of a quest or quest entry; in Lua each
// is its lower-case name ("active").
using System;

namespace PixelCrushers.DialogueSystem
{
	[Flags]
	public enum QuestState
	{
		Unassigned = 0x1,
		Active = 0x2,
		Success = 0x4,
		Failure = 0x8
	}
}
