using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

//
// This code manages the transfer from one section of the game to the next - use this to imitate save load function between scenes. 
// This file can be removed from the Forest and Cave1 files without harming the UI loading screens. (You can navigate there manually by clicking "New Game" or "Load Game" from the Title Screen).
//

public class LoadingScript : MonoBehaviour 
{
	private GameObject loadingScreen;
	public float timerMax = 3f;
	public FadeObjectInOut fadeScript;

	public Text loadingText;

	private float timer;
	private bool newGame;

	private void Start()
	{
		// Not all levels have a loaded structure - each is specialized to what it needs.
		if(Application.loadedLevelName.Contains("TitleScreen")) 		this.TitleScreen();
		if(Application.loadedLevelName.Contains("Forest")) 				Forest();
		if(Application.loadedLevelName.Contains("Cave1")) 				Cave1();
	}

	// The title screen counts its time a frame at a time.
	private void Update()
	{
		if(Application.loadedLevelName.Contains("TitleScreen")) 		this.TitleScreen();
	}

	// This loading screen manages world spawn or save load - creating or loading objects as necessary

	public void Cave1()
	{
		// Set up loading screen, add buildable objects etc on this stage.
		this.loadingScreen = this.gameObject;
		this.loadingScreen.SetActive(true);
				
		// Stop the screen from sleeping while we need to wait for everything.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		// Get the player as an object for manipulation later on.
		GameObject player = GameObject.FindGameObjectWithTag ("Player");
		
		// If the player has a save - go through the save file and place the items correctly.
		if(SaveLoad.SaveExists() && !this.newGame)
		{
			this.loadingText.text = "Saved Game Found! Loading...";

			Save save = SaveLoad.Load();
			
			if(save != null)
			{
				// A save whose saveId differs from Global.saveId is ignored and the scene defaults
				// stay.
				if(save.saveId == Global.saveId)
				{
					// Fix player health, thirst and hunger, and the inventory.
					player.GetComponent<PlayerScript>().daysAlive = save.daysAlive;
					player.GetComponent<PlayerScript>().hunger = save.playerHunger;
					player.GetComponent<PlayerScript>().thirst = save.playerThirst;
					player.GetComponent<vp_FPPlayerEventHandler>().Health.Set(save.playerHealth);
					// The inventory object from the save replaces the current one as a whole
					// rather than being merged.
					player.GetComponent<InventoryScript>().inventory = save.inventory;
				}
			}
		}
		
		// Done loading.
		Destroy(this.loadingScreen);
	}

	private void loadPlayerData()
	{
		
	}

	public void Forest()
	{
		try
		{
			// Set up loading screen, add buildable objects etc on this stage.
			this.loadingScreen = this.gameObject;
			this.loadingScreen.SetActive(true);
			
			// Stop the screen from sleeping while we need to wait for everything.
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			
			// Get the player as an object for manipulation later on.
			GameObject player = GameObject.FindGameObjectWithTag ("Player");
			
			// If the player has a save - go through the save file and place the items correctly.
			if(SaveLoad.SaveExists() && !this.newGame)
			{
				this.loadingText.text = "Saved Game Found! Loading...";
				
				Save save = SaveLoad.Load();
				
				if(save != null && save.saveId == Global.saveId)
				{
					// Fix player position, health, thirst and hunger. ALSO INVENTORY!!!! YAY!
					player.GetComponent<PlayerScript>().daysAlive = save.daysAlive;
					player.GetComponent<PlayerScript>().hunger = save.playerHunger;
					player.GetComponent<PlayerScript>().thirst = save.playerThirst;
					// The player is moved to the saved position before health is set.
					player.transform.position = new Vector3 (save.playerPosition.x, save.playerPosition.y, save.playerPosition.z);
					player.GetComponent<vp_FPPlayerEventHandler>().Health.Set(save.playerHealth);
					player.GetComponent<InventoryScript>().inventory = save.inventory;

					// Loop through all the objects that were saved from the previous game.
					foreach(Save.SerialiseableGameObject go in save.gameObjects)
					{
						if(go.itemType == "Campfire")
						{
							// Only a UnityException is caught. A failure drops that one campfire
							// and the loop goes on to the next object.
							try
							{
								GameObject campfirePrefab = player.GetComponent<PlayerScript>().campfirePrefab;
								GameObject campfire = Instantiate(campfirePrefab, new Vector3(go.position.x, go.position.y, go.position.z), new Quaternion(go.rotation.x, go.rotation.y, go.rotation.z, go.rotation.w)) as GameObject;
							
								if(go.inventory != null)
								{
									campfire.GetComponent<CampfireScript>().setInventory(go.inventory);
								}
							
								// The fire is restarted whether or not a saved inventory was
								// present.
								campfire.GetComponent<CampfireScript>().restartFire();
							}
							catch(UnityException)
							{
							
							}
						}
						
						if(go.itemType == "Furnace")
						{
							try
							{
								GameObject furnacePrefab = player.GetComponent<PlayerScript>().furnacePrefab;
								GameObject furnace = Instantiate(furnacePrefab, new Vector3(go.position.x, go.position.y, go.position.z), new Quaternion(go.rotation.x, go.rotation.y, go.rotation.z, go.rotation.w)) as GameObject;
							
								// The furnace fire restarts only when a saved inventory exists.
								// The script is looked up in children because it is not on the
								// root.
								if(go.inventory != null)
								{
									FurnessScript script = furnace.GetComponentInChildren<FurnessScript>();
									script.setInventory(go.inventory);
									script.restartFire();
								}
							}
							catch(UnityException)
							{
							
							}
						}
						
						if(go.itemType == "Workbench")
						{
							GameObject workbenchPrefab = player.GetComponent<PlayerScript>().workbenchPrefab;
							Instantiate(workbenchPrefab, new Vector3(go.position.x, go.position.y, go.position.z), new Quaternion(go.rotation.x, go.rotation.y, go.rotation.z, go.rotation.w));
						}
						
						if(go.itemType == "Grindstone")
						{
							try
							{
								GameObject grindstonePrefab = player.GetComponent<PlayerScript>().grindstonePrefab;
								GameObject grindstone = Instantiate(grindstonePrefab, new Vector3(go.position.x, go.position.y, go.position.z), new Quaternion(go.rotation.x, go.rotation.y, go.rotation.z, go.rotation.w)) as GameObject;
							
								grindstone.GetComponent<GrindstoneScript>().setInventory(go.inventory);
								grindstone.GetComponent<GrindstoneScript>().restartFire();
							}
							catch(UnityException)
							{
							
							}

						}
						if(go.itemType == "Tent")
						{
							GameObject tentPrefab = player.GetComponent<PlayerScript>().tentPrefab;
							Instantiate(tentPrefab, new Vector3(go.position.x, go.position.y, go.position.z), new Quaternion(go.rotation.x, go.rotation.y, go.rotation.z, go.rotation.w));
						}
						if(go.itemType == "WoodFoundation")
						{
							GameObject woodfoundationPrefab = player.GetComponent<PlayerScript>().woodfoundationPrefab;
							Instantiate(woodfoundationPrefab, new Vector3(go.position.x, go.position.y, go.position.z), new Quaternion(go.rotation.x, go.rotation.y, go.rotation.z, go.rotation.w));
						}
						if(go.itemType == "WoodWall")
						{
							GameObject woodwallPrefab = player.GetComponent<PlayerScript>().woodwallPrefab;
							Instantiate(woodwallPrefab, new Vector3(go.position.x, go.position.y, go.position.z), new Quaternion(go.rotation.x, go.rotation.y, go.rotation.z, go.rotation.w));
						}
						if(go.itemType == "WoodRoof")
						{
							GameObject woodroofPrefab = player.GetComponent<PlayerScript>().woodroofPrefab;
							Instantiate(woodroofPrefab, new Vector3(go.position.x, go.position.y, go.position.z), new Quaternion(go.rotation.x, go.rotation.y, go.rotation.z, go.rotation.w));
						}
						
						if(go.itemType == "WoodDoorFrame")
						{
							GameObject wooddoorframePrefab = player.GetComponent<PlayerScript>().wooddoorframePrefab;
							Instantiate(wooddoorframePrefab, new Vector3(go.position.x, go.position.y, go.position.z), new Quaternion(go.rotation.x, go.rotation.y, go.rotation.z, go.rotation.w));
						}
					}
				}
			}
			
			
			else
			{
				// With no save, or with newGame set, no objects are spawned and the scene stays as
				// built.
				this.loadingText.text = "No Save Data Found. Generating World From Scratch...";
			}
			
			// Done loading.
			Destroy(this.loadingScreen);
		}
		catch(UnityException ex)
		{
			this.loadingText.text = "Error: " + ex.Message;
		}
	}

	// This is the title screen for your game.
	public void TitleScreen()
	{
		// Done loading, go away now:
		if(this.timer <= this.timerMax)
		{
			this.timer += Time.deltaTime;
		}

		if(this.timer >= this.timerMax)
		{
			// The title screen always moves on to the Forest level.
			Application.LoadLevel("Forest");
			Destroy(this.loadingScreen);
		}
	}
}
