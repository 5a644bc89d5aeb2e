/*
 * Keeps a catalogue of companion NPCs keyed by id, plus at most one spawned companion parented
 * under this object. SetNpc checks the record and the shared disabled flag before spawning. The
 * chosen id is remembered even while disabled, so DisableNpcs(false) respawns it through the
 * parameterless SetNpc. Unlock flags live only in memory on the records, and the static current
 * points to the last manager that woke.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Companion {
	[System.Serializable]
	public class NpcRecord {
		public string id;
		public string displayName;
		public DoorType unlockDoor;
		[HideInInspector] public bool unlocked;
		public GameObject prefab;
	}

	[AddComponentMenu("Companion/Manager")]
	public class CompanionManager : MonoBehaviour {
		
		public static CompanionManager current;
		
		[Tooltip("Test purposes only, allows you to unlock all NPCs")]
		[SerializeField] private bool unlockAll;
		[Tooltip("You may specify an ID that will force load the requested NPC into your game immediately")]
		[SerializeField] private string forceLoadId;

		/// <summary>
		/// Filled in Awake from recordList; a repeated id keeps the later entry.
		/// </summary>
		Dictionary<string, NpcRecord> records = new Dictionary<string, NpcRecord>();
		[HideInInspector] public GameObject npc;
		string npcId;

		[SerializeField] private List<NpcRecord> recordList;
		bool disabled;

		private void Awake() {
			current = this;
			foreach(NpcRecord rec in recordList) {
				records[rec.id] = rec;
				if (unlockAll) {
					rec.unlocked = true;
				}
			}
		}

		private void Start() {
			if (!string.IsNullOrEmpty(forceLoadId)) {
				SetNpc(forceLoadId);
			}
		}

		public bool CanUnlock(DoorType type) {
			// A spawned npc means SetNpc set npcId, so the lookup below finds its record.
			if (npc == null) return false;
			return records[npcId].unlockDoor == type;
		}

		public void SetNpcStatus(string id, bool unlocked) {
			if (!HasRecord(id)) {
				return;
			}
			records[id].unlocked = unlocked;
		}

		public bool IsNpcAvailable(string id) {
			NpcRecord rec = GetRecord(id);
			if (rec == null) {
				return false;
			}

			return rec.unlocked;
		}

		public bool IsAnyNpcAvailable() {
			foreach(NpcRecord rec in records.Values.ToArray()) {
				if (rec.unlocked) {
					return true;
				}
			}

			return false;
		}

		public GameObject ForceSetNpc(string id) {
			// Unlike SetNpc, this doesn't check the id, parent the companion or track it, and an
			// unknown id throws from the dictionary lookup.
			GameObject go = (GameObject)Instantiate(records[id].prefab);
			go.transform.position = GameObject.FindGameObjectWithTag("Player").transform.position;
			return go;
		}

		public void SetNpc() {
			if (!string.IsNullOrEmpty(npcId)) {
				SetNpc(npcId);
			}
		}

		public void SetNpc(string id) {
			SetNpc(id, GameObject.FindGameObjectWithTag("Player").transform.position);
		}

		public void SetNpc(string id, Vector3 pos) {
			if (!HasRecord(id)) {
				return;
			}

			// Stored before the disabled check so that re-enabling spawns this choice.
			npcId = id;
			if (IsDisabled(id)) {
				return;
			}

			// Replaces any current companion, keeping at most one alive.
			if (npc != null) {
				Destroy(npc);
			}
			npc = (GameObject)Instantiate(records[id].prefab);
			npc.transform.parent = transform;
			npc.transform.position = pos;
		}

		public void SetNpcPosition(Vector3 pos) {
			if (npc != null) {
				npc.transform.position = pos;
			}
		}

		public NpcRecord GetRecord(string id) {
			if (HasRecord(id)) {
				return records[id];
			}

			return null;
		}

		public bool IsNpc(string id) {
			if (!HasRecord(id) || npc == null) {
				return false;
			}
			return npcId == id;
		}

		public void RemoveNpc() {
			if (npc != null) {
				Destroy(npc);
				npc = null;
			}
			// Clearing the id means a later DisableNpcs(false) spawns nothing.
			npcId = null;
		}

		public void ToggleNpc() {
			if (npc == null) return;
			ToggleNpc(!npc.activeSelf);
		}

		public void ToggleNpc(bool active) {
			if (npc == null) return;
			npc.SetActive(active);
		}

		private bool HasRecord(string id) {
			if (records.ContainsKey(id)) {
				return true;
			}

			// Missing ids are logged here, so callers just return false, null or nothing.
			Debug.LogError(string.Format("Companion record {0} doesn't exist", id));			
			return false;
		}

		public void DisableNpcs(bool disabled) {
			this.disabled = disabled;
			if (disabled) {
				Destroy(npc);
				npc = null;
			} else {
				SetNpc();
			}
		}

		/// <summary>
		/// The id is ignored; every NPC shares the one disabled flag.
		/// </summary>
		public bool IsDisabled(string id) {
			return disabled;
		}

	}
}
