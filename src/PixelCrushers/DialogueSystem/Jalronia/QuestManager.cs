using PixelCrushers.DialogueSystem;
using System.Collections.Generic;
using UnityEngine;

namespace PixelCrushers.DialogueSystem.Jalronia
{
    public class QuestManager : MonoBehaviour
    {

        DialogueSystemController dm;

        void Awake()
        {
            dm = GameObjectExt.FindClone("_Shared/DialogueManager").GetComponent<DialogueSystemController>();
        }

        /// <summary>
        /// Builds a snapshot of every trackable quest that has left the Unassigned state, with its
        /// entries in index order. Returns an empty list when none qualify.
        /// </summary>
        public List<QuestItem> GetQuestList()
        {
            List<QuestItem> quests = new List<QuestItem>();
            List<Item> items = dm.MasterDatabase.items;
            
            // Find all trackable quests
            foreach (Item dbItem in items)
            {
                // Get current status of journal entry
                QuestState status = QuestLog.GetQuestState(dbItem.Name);

                // If the item is not a quest, is not trackable or has not officially been revealed, skip it
                if (dbItem.IsItem || !dbItem.LookupBool("Trackable") || status == QuestState.Unassigned) { continue; }

                // A fresh QuestItem is built on every call, so the caller can edit it without
                // touching the database.
                QuestItem item = new QuestItem();

                // Grab generic quest info
                item.name = dbItem.Name;
                item.sidequest = dbItem.LookupBool("Sidequest");
                item.status = status;
                item.tasks = new List<QuestTask>();
                item.description = dbItem.LookupValue("Description");
                item.messageSuccess = dbItem.LookupValue("Success Description");
                item.messageFailure = dbItem.LookupValue("Failure Description");
                // Runs after status and sidequest are set, since the priority may depend on them.
                item.UpdatePriority();

                // Grab all entries
                int entryCount = dbItem.LookupInt("Entry Count");
                // Entries are numbered from 1, so "Entry 1" through "Entry N" are read. An Entry
                // Count of zero or less gives a quest with no tasks.
                for (int j = 1; j <= entryCount; j++)
                {
                    QuestTask task = new QuestTask();

                    task.name = dbItem.LookupValue("Entry " + j.ToString());
                    task.status = QuestLog.GetQuestEntryState(dbItem.Name, j);
                    item.tasks.Add(task);
                }

                // Add quests to list
                quests.Add(item);
            }

            return quests;
        }

        /// <summary>
        /// A null input returns null. One character is upper-cased whole, and longer strings keep
        /// everything after the first letter unchanged.
        /// </summary>
        string FirstLetterToUpper(string str)
        {
            if (str == null)
                return null;

            if (str.Length > 1)
                return char.ToUpper(str[0]) + str.Substring(1);

            return str.ToUpper();
        }

    }
}
