// Plain stand-in of the shattering plug-in: exploding removes the tagged objects.
using UnityEngine;

namespace Exploder {

	public class ExploderObject : MonoBehaviour {
		// The plug-in shatters every active object tagged "Exploder"; here they are destroyed.
		public void Explode () {
			foreach (GameObject go in GameObject.FindGameObjectsWithTag("Exploder"))
				Object.Destroy(go);
		}
	}
}
