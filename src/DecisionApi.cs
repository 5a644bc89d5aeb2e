/*
 * Holds yes/no story decisions by id. An id is valid only if it is named in the database's rowIds
 * enum. Values set at runtime are kept in memory, and reads fall back to the database row's
 * default until a value is set.
 */
using UnityEngine;
using System.Collections.Generic;
using GoogleFu;

public class DecisionApi : MonoBehaviour {

	public static DecisionApi current;
	
	DbDecisions db;

	Dictionary<string, bool> records = new Dictionary<string, bool>();

	private void Awake() {
		current = this;
	
		GameObject database = GameObjectExt.FindClone("_Shared/databaseObj");
		db = database.GetComponent<DbDecisions>();
	}

	public void SetDecision(string id, bool val) {
		if (!DecisionExists(id)) {
			return;
		}

		// Runtime values aren't saved; they last only as long as this component.
		records[id] = val;
	}

	public bool GetDecision(string id) {
		if (!DecisionExists(id)) {
			// An unknown id is logged twice, once in DecisionExists and once here.
			Debug.LogError(string.Format("Decision ID {0} does not exist, returning false by default.", id));
			return false;
		}

		if (records.ContainsKey(id)) {
			return records[id];
		}

		// With no runtime value yet, the database default applies.
		return db.GetRow(id)._defaultval;
	}

	private bool DecisionExists(string id) {
		if (!System.Enum.IsDefined(typeof(GoogleFu.DbDecisions.rowIds), id)) {
			Debug.LogError("Decision ID '" + id + "' does not exist. Please check the GoogleFu database and verify this ID has been added.");
			return false;
		}
		return true;
	}

}
