/*
 * Exposes quest task reads and writes to dialogue Lua, turning status words into QuestState
 * values. On Start it makes task 1 of one quest active if that task is still unassigned.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;
using System;

namespace PixelCrushers.DialogueSystem.LuaCustom {
	public class LuaQuest : MonoBehaviour {

		void Start () {
			Lua.RegisterFunction("SetQuestTask", this, GetType().GetMethod("SetQuestTask"));
			Lua.RegisterFunction("IsQuestTask", this, GetType().GetMethod("IsQuestTask"));

			// Activates the task only while it is unassigned, so later states such as success are
			// left alone.
			if (IsQuestTask("A Discarded Child", 1, "unassigned")) {
				SetQuestTask("A Discarded Child", 1, "active");
			}
		}
		
		public void SetQuestTask(string questId, float index, string status) {
			QuestState state = StringToQuestState(status);
			QuestLog.SetQuestEntryState(questId, (int)index, state);
		}

		public bool IsQuestTask(string questId, float index, string status) {
			QuestState state = StringToQuestState(status);
			return (QuestLog.GetQuestEntryState(questId, (int)index) == state);
		}


		private QuestState StringToQuestState(string s) {
			// For example, "active" becomes "Active" and parses. Enum.Parse here is
			// case-sensitive, so "ACTIVE" or an unknown word throws.
			return (QuestState)Enum.Parse(typeof(QuestState), UppercaseFirst(s));
		}

		private string UppercaseFirst(string s) {
			// Only the first character is uppercased, and an empty string throws at s[0].
			return s[0].ToString().ToUpper() + s.Substring(1);
		}
	}
}
