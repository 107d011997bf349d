using UnityEngine;

// Values and helpers shared by every scene.
public static class Global {

	// The save a game belongs to; a save with another id is not loaded.
	public static int saveId;
	// This is the free version: nothing in the game sets this.
	public static bool isFullVersion = false;
	// Whether tapping the screen interacts (off while an object is being placed).
	public static bool screenInteract = true;

	// The first descendant with exactly that name, inactive ones included, else null.
	public static GameObject getChildGameObject (GameObject fromGameObject, string withName) {
		foreach (Transform child in fromGameObject.transform) {
			if (child.gameObject.name == withName)
				return child.gameObject;
			GameObject found = getChildGameObject (child.gameObject, withName);
			if (found != null)
				return found;
		}
		return null;
	}

	public static void DisableScreenInteract () {
		screenInteract = false;
	}

	public static void EnableScreenInteract () {
		screenInteract = true;
	}
}
