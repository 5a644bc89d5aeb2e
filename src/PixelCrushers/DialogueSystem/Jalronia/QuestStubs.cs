/*
 * Presets quest and quest-entry states in the Dialogue System quest log on Awake, from a
 * serialized list, unless disabled is set.
 */
using System;
using System.Collections.Generic;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.UI;

namespace PixelCrushers.DialogueSystem.Jalronia
{
    [System.Serializable]
    public class QuestStubItem
    {
        [Tooltip("Must be identical to the name of the quest. Example 'My_Quest_Name'")]
        public string idName;
        public QuestState state;
        [Tooltip("Should a quest entry be configured? If none leave unassigned")]
        public QuestState entryState;
        [Tooltip("You must specify the index of the entry")]
        public int entryIndex;
    }

    public class QuestStubs : MonoBehaviour {

        [SerializeField]
        private bool disable;
        [SerializeField]
        private List<QuestStubItem> stubs;

        /// <summary>
        /// Running in Awake sets these states before any Start method of the objects loaded with
        /// the scene.
        /// </summary>
        private void Awake() {
            if (disable) {
                return;
            }

            // inject some preset quest data to reflect player progress
            foreach (var q in stubs) {
                QuestLog.SetQuestState(q.idName, q.state);

                // Entries are only set when entryState is Success or Active. For example,
                // entryIndex 2 with Active marks entries 0 and 1 as Success and entry 2 as Active.
                if (q.entryState == QuestState.Success || q.entryState == QuestState.Active) {
                    for (int x = 0, j = q.entryIndex; x<j; x++) {
                        QuestLog.SetQuestEntryState(q.idName, x, QuestState.Success);
                    }
                    QuestLog.SetQuestEntryState(q.idName, q.entryIndex, q.entryState);
                }
            }
        }
		
	}
}
