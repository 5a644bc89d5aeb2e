// Stand-in for the Dialogue System's QuestLog: quest and quest entry states, kept in the Lua
// environment's Item table as "State" and "Entry <n> State" fields.
using System;
using MoonSharp.Interpreter;

namespace PixelCrushers.DialogueSystem
{
	public static class QuestLog
	{
		public static QuestState GetQuestState(string questName)
		{
			return StringToState(GetField(questName, "State"));
		}

		/// <summary>
		/// Only writes the Lua field, unlike the Dialogue System, which also informs listeners that
		/// the quest state changed.
		/// </summary>
		public static void SetQuestState(string questName, QuestState state)
		{
			SetField(questName, "State", state);
		}

		public static QuestState GetQuestEntryState(string questName, int entryNumber)
		{
			return StringToState(GetField(questName, "Entry " + entryNumber + " State"));
		}

		public static void SetQuestEntryState(string questName, int entryNumber, QuestState state)
		{
			SetField(questName, "Entry " + entryNumber + " State", state);
		}

		static string GetField(string questName, string title)
		{
			Table quest = Lua.ItemTable(questName, false);
			return quest != null ? quest.Get(Lua.TableIndex(title)).CastToString() : null;
		}

		static void SetField(string questName, string title, QuestState state)
		{
			Lua.ItemTable(questName, true)[Lua.TableIndex(title)] = state.ToString().ToLowerInvariant();
		}

		static QuestState StringToState(string s)
		{
			QuestState state;
			return s != null && Enum.TryParse(s, true, out state) ? state : QuestState.Unassigned;
		}
	}
}
