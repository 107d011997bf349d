// Plain stand-in of the Unity engine: random numbers, the screen, sleep settings, gizmos and the engine's exception.
using System;

namespace UnityEngine {

	public static class Random {
		static System.Random rng = new System.Random(0);

		public static void InitState (int seed) {
			rng = new System.Random(seed);
		}

		// 0 to 1, both included.
		public static float value {
			get { return rng.Next(0x1000001) / (float)0x1000000; }
		}

		// max is left out.
		public static int Range (int min, int max) {
			return max <= min ? min : rng.Next(min, max);
		}

		// Both ends included.
		public static float Range (float min, float max) {
			return min + (max - min) * value;
		}

		// A point in the unit disc, spread evenly.
		public static Vector2 insideUnitCircle {
			get {
				double r = Math.Sqrt(rng.NextDouble()), a = rng.NextDouble() * 2.0 * Math.PI;
				return new Vector2((float)(r * Math.Cos(a)), (float)(r * Math.Sin(a)));
			}
		}
	}

	public static class Screen {
		public static int width { get { return 800; } }
		public static int height { get { return 600; } }
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	// Editor-only drawing: nothing is drawn.
	public static class Gizmos {
		public static Color color { get; set; }

		public static void DrawWireSphere (Vector3 center, float radius) {
		}
	}

	public class UnityException : Exception {
		public UnityException () {
		}

		public UnityException (string message) : base(message) {
		}
	}
}
