// Stand-in for Unity's UnityEngine.Color32: only the members the game calls.
using System;

namespace UnityEngine {

	[Serializable]
	public struct Color32 {
		public byte r;
		public byte g;
		public byte b;

		// As in Unity 4/5: each channel is clamped to 0..1, scaled by 255 and truncated.
		public static implicit operator Color32(Color c) {
			return new Color32 { r = ToByte(c.r), g = ToByte(c.g), b = ToByte(c.b) };
		}

		static byte ToByte(float f) {
			return (byte)(Mathf.Clamp01(f) * 255f);
		}
	}
}
