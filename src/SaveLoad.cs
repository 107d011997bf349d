using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

// Writes and reads the one save file, as XML in the persistent data folder.
public static class SaveLoad {

	// The tags of the placed objects a save keeps (the itemTypes LoadingScript.Forest restores).
	static readonly string[] savedTags = { "Campfire", "Furnace", "Workbench", "Grindstone", "Tent", "WoodFoundation", "WoodWall", "WoodRoof", "WoodDoorFrame" };

	static string path {
		get { return Application.persistentDataPath + "/save.xml"; }
	}

	public static bool SaveExists () {
		return File.Exists (path);
	}

	// The saved game, or null when there is none or it can't be read.
	public static Save Load () {
		if (!SaveExists ())
			return null;
		try {
			using (FileStream stream = File.OpenRead (path))
				return (Save)new XmlSerializer (typeof(Save)).Deserialize (stream);
		} catch (Exception e) {
			Debug.LogError ("Could not load the save: " + e.Message);
			return null;
		}
	}

	// Saves the player and the placed objects of the scene; false when it could not.
	public static bool Save () {
		try {
			GameObject player = GameObject.FindGameObjectWithTag ("Player");
			PlayerScript playerScript = player.GetComponent<PlayerScript> ();
			Save save = new Save ();
			save.saveId = Global.saveId;
			save.daysAlive = playerScript.daysAlive;
			save.playerHunger = playerScript.hunger;
			save.playerThirst = playerScript.thirst;
			save.playerHealth = player.GetComponent<vp_FPPlayerEventHandler> ().Health.Get ();
			save.playerPosition = new Save.SerialiseableVector3 (player.transform.position);
			save.inventory = player.GetComponent<InventoryScript> ().inventory;

			foreach (string tag in savedTags) {
				foreach (GameObject go in GameObject.FindGameObjectsWithTag (tag)) {
					Save.SerialiseableGameObject saved = new Save.SerialiseableGameObject ();
					saved.itemType = tag;
					saved.position = new Save.SerialiseableVector3 (go.transform.position);
					saved.rotation = new Save.SerialiseableQuaternion (go.transform.rotation);
					saved.inventory = stationInventory (go);
					save.gameObjects.Add (saved);
				}
			}

			using (FileStream stream = File.Create (path))
				new XmlSerializer (typeof(Save)).Serialize (stream, save);
			return true;
		} catch (Exception e) {
			Debug.LogError ("Could not save the game: " + e.Message);
			return false;
		}
	}

	// The store of a campfire, furnace or grindstone (on the object or its children), else null.
	static Inventory stationInventory (GameObject go) {
		CampfireScript campfire = go.GetComponentInChildren<CampfireScript> ();
		if (campfire != null)
			return campfire.getInventory ();
		FurnessScript furness = go.GetComponentInChildren<FurnessScript> ();
		if (furness != null)
			return furness.getInventory ();
		GrindstoneScript grindstone = go.GetComponentInChildren<GrindstoneScript> ();
		if (grindstone != null)
			return grindstone.getInventory ();
		return null;
	}
}
