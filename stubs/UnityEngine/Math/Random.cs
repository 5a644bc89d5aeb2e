// Stand-in for Unity's UnityEngine.Random: only the members the game calls.

namespace UnityEngine {

	public static class Random {
		static readonly System.Random rng = new System.Random();

		// 0 to 1, both ends included, as in Unity.
		public static float value {
			get { return rng.Next(0, 16777217) / 16777216f; }
		}

		// Both ends included.
		public static float Range(float min, float max) {
			return min + (max - min) * value;
		}

		// min included, max excluded; returns min when they are equal.
		public static int Range(int min, int max) {
			if (min < max) {
				return rng.Next(min, max);
			}
			if (min > max) {
				return min - rng.Next(0, min - max);
			}
			return min;
		}

		// A uniformly distributed point inside the circle of radius 1.
		public static Vector2 insideUnitCircle {
			get {
				double angle = rng.NextDouble() * 2.0 * System.Math.PI;
				double radius = System.Math.Sqrt(rng.NextDouble());
				return new Vector2((float)(radius * System.Math.Cos(angle)), (float)(radius * System.Math.Sin(angle)));
			}
		}
	}
}
