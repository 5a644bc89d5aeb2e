// Stand-in for Unity's UnityEngine.AnimationCurve: only the members the game calls. Outside the
// keys the curve holds the end values (Unity's default clamp wrap mode).
using System;

namespace UnityEngine {

	[Serializable]
	public class AnimationCurve {
		Keyframe[] m_Keys;

		public AnimationCurve(params Keyframe[] keys) {
			this.keys = keys;
		}

		public AnimationCurve() {
			m_Keys = new Keyframe[0];
		}

		// Copies in and out, like Unity; keys are kept sorted by time.
		public Keyframe[] keys {
			get { return (Keyframe[])m_Keys.Clone(); }
			set {
				m_Keys = value == null ? new Keyframe[0] : (Keyframe[])value.Clone();
				Array.Sort(m_Keys, (p, q) => p.time.CompareTo(q.time));
			}
		}

		public float Evaluate(float time) {
			int n = m_Keys.Length;
			if (n == 0) {
				return 0f;
			}
			if (n == 1 || time <= m_Keys[0].time) {
				return m_Keys[0].value;
			}
			if (time >= m_Keys[n - 1].time) {
				return m_Keys[n - 1].value;
			}
			int i = 1;
			while (m_Keys[i].time < time) {
				i++;
			}
			Keyframe k0 = m_Keys[i - 1];
			Keyframe k1 = m_Keys[i];
			float dt = k1.time - k0.time;
			if (dt <= 0f) {
				return k1.value;
			}
			// An infinite tangent on either side makes the segment a step.
			if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent)) {
				return k0.value;
			}
			// Cubic Hermite between the two keys, tangents scaled to the segment length.
			float t = (time - k0.time) / dt;
			float t2 = t * t;
			float t3 = t2 * t;
			float m0 = k0.outTangent * dt;
			float m1 = k1.inTangent * dt;
			return (2f * t3 - 3f * t2 + 1f) * k0.value + (t3 - 2f * t2 + t) * m0
				+ (-2f * t3 + 3f * t2) * k1.value + (t3 - t2) * m1;
		}
	}
}
