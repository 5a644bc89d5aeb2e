// Stand-in for Unity's UnityEngine.LayerMask: only the members the game calls.
using System;

namespace UnityEngine {

	[Serializable]
	public struct LayerMask {
		// Layer names by index; the host fills in the project's own layers.
		public static string[] layerNames = CreateDefaultNames();

		int m_Mask;

		public int value { get { return m_Mask; } set { m_Mask = value; } }

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }

		public static implicit operator LayerMask(int intVal) {
			LayerMask mask;
			mask.m_Mask = intVal;
			return mask;
		}

		// Unnamed or out-of-range layers give an empty string, as in Unity.
		public static string LayerToName(int layer) {
			if (layerNames == null || layer < 0 || layer >= layerNames.Length) {
				return "";
			}
			return layerNames[layer] ?? "";
		}

		static string[] CreateDefaultNames() {
			string[] names = new string[32];
			names[0] = "Default";
			names[1] = "TransparentFX";
			names[2] = "Ignore Raycast";
			names[4] = "Water";
			names[5] = "UI";
			return names;
		}
	}
}
