// Plain stand-in of the Unity engine: the animator, as a table of float parameters.
using System.Collections.Generic;

namespace UnityEngine {

	public class Animator : Behaviour {
		Dictionary<string, float> floats = new Dictionary<string, float>();

		public void SetFloat (string name, float value) {
			floats[name] = value;
		}

		public float GetFloat (string name) {
			float v;
			return floats.TryGetValue(name, out v) ? v : 0f;
		}
	}
}
