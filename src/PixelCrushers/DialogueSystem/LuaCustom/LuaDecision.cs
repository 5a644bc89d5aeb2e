/*
 * Exposes SetDecision and GetDecision to dialogue Lua by forwarding them to the decision store
 * captured in Awake. Registration finds the methods by name, so they must stay public with these
 * names, and dec stays null unless DecisionApi woke first.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;

namespace PixelCrushers.DialogueSystem.LuaCustom {
	public class LuaDecision : MonoBehaviour {
		
		DecisionApi dec;

		private void Awake() {
			dec = DecisionApi.current;			
		} 

		void Start () {

			Lua.RegisterFunction("SetDecision", this, GetType().GetMethod("SetDecision"));
			Lua.RegisterFunction("GetDecision", this, GetType().GetMethod("GetDecision"));
		}
		
		public void SetDecision(string id, bool val) {
			dec.SetDecision(id, val);
		}

		public bool GetDecision(string id) {
			return dec.GetDecision(id);
		}
	}
}
