using UnityEngine;
using System.Collections.Generic;
using PixelCrushers.DialogueSystem;

namespace PixelCrushers.DialogueSystem.Jalronia {
	/// <summary>
	/// Injects imported jalronia databases into the current dialogue system.
	/// Note: This will create a merge scenario and will override other databases in the list if
	///		  they contain the same type, conversation or quest ID's.
	/// </summary>
	public class DialogueDbManager : MonoBehaviour {
		
		/// <summary>
		/// Databases are added in list order, so later ones override shared ids.
		/// </summary>
		[SerializeField]
		[Tooltip("Allows you to add multiple databases to the current Dialogue System. @IMPORTANT Make sure to run the ID assigner to preven overwriting.")]
		private List<DialogueDatabase> db;

		private void Awake() {
			foreach(DialogueDatabase dbItem in db) {
				DialogueManager.AddDatabase(dbItem);				
			}
		}
	}
}
