using System.Collections.Generic;
using UnityEngine;

// What the save file holds: the player's state and every placed station or building.
[System.Serializable]
public class Save {

	public int saveId;
	public float daysAlive;
	public float playerHunger;
	public float playerThirst;
	public float playerHealth;
	public SerialiseableVector3 playerPosition;
	public Inventory inventory;
	public List<SerialiseableGameObject> gameObjects = new List<SerialiseableGameObject>();

	// A placed object: itemType is its tag; inventory is null unless it is a station.
	[System.Serializable]
	public class SerialiseableGameObject {
		public string itemType;
		public SerialiseableVector3 position;
		public SerialiseableQuaternion rotation;
		public Inventory inventory;
	}

	[System.Serializable]
	public class SerialiseableVector3 {
		public float x, y, z;

		public SerialiseableVector3 () {
		}

		public SerialiseableVector3 (Vector3 v) {
			x = v.x;
			y = v.y;
			z = v.z;
		}
	}

	[System.Serializable]
	public class SerialiseableQuaternion {
		public float x, y, z, w;

		public SerialiseableQuaternion () {
		}

		public SerialiseableQuaternion (Quaternion q) {
			x = q.x;
			y = q.y;
			z = q.z;
			w = q.w;
		}
	}
}
