/*
 * Turns a tagged scene object into something the player can use, and the object's tag alone
 * decides what an interaction does. Start caches the player's sound bank, the inventory, the HUD
 * event handler and the main menu script, then disables the component. TryInteract branches on the
 * tag. Pickups raise an inventory counter, show HUD text and destroy the object. Stations open a
 * menu, tents and mattresses save, and cave tags load scenes. OnTriggerEnter routes trigger-type
 * interactions into TryInteract, while chests keep their progress in a counter across calls.
 */
using UnityEngine;
using System.Collections.Generic;


public class vp_Collect : vp_Interactable
{

	public Exploder.ExploderObject exploder;
	public GameObject Target;
	GameObject myself;
	public AudioSource AudioSource;
	public InventoryScript inventory;
	protected vp_FPPlayerEventHandler playerEvent;
	MenuManager menuManager;
	SoundBankScript soundBank;
	GameObject Player;
	CampfireScript fire;
	public GameObject loadingScreen;
	MainMenuScript menuScript;

	public string TargetMessage = string.Empty;
	public Vector2 SwitchPitchRange = new Vector2(1.0f, 1.5f);
	public List<AudioClip> SwitchSounds = new List<AudioClip>();
	/// <summary>
	/// Chest progress, read only for Chest-tagged objects: 1 is closed, 2 is opened, 3 is searched
	/// and inert.
	/// </summary>
	int state=1;

	protected override void Start()
	{
		base.Start();
		myself=gameObject;
		Player = GameObject.FindGameObjectWithTag("Player");
		soundBank = (SoundBankScript)Player.GetComponentInChildren(typeof(SoundBankScript));
		fire=(CampfireScript)myself.GetComponent(typeof(CampfireScript));
		inventory=(InventoryScript)FindObjectOfType(typeof(InventoryScript));
		playerEvent = (vp_FPPlayerEventHandler)FindObjectOfType(typeof(vp_FPPlayerEventHandler));
		// Start needs a UI-tagged object carrying a MenuManager, and the Player-tagged object
		// above must hold a SoundBankScript in its children.
		menuManager=(MenuManager)GameObject.FindGameObjectWithTag("UI").GetComponent(typeof(MenuManager));
		menuScript=(MainMenuScript)menuManager.menuManager.GetComponent(typeof(MainMenuScript));
		// Disabling stops Unity's per-frame callbacks; TryInteract is an ordinary method call and
		// still runs.
		enabled = false;
		if(AudioSource == null)
		{
			// An AudioSource already on the object is reused, and one is added only when none
			// exists.
			AudioSource = (GetComponent<AudioSource>()==null) ? gameObject.AddComponent<AudioSource>() : GetComponent<AudioSource>();
		}


	}



	public override bool TryInteract(vp_PlayerEventHandler player)
	{
				
		// Each call on a chest advances state by one step, and every chest call returns before
		// Destroy, so the chest stays in the scene. The first call opens it and the second gives
		// the handgun; from state 3 on, a call returns true and does nothing.
		if(myself.tag=="Chest")
		{
			if(state==1)
			{
				state=2;
				Animator animator=GetComponent<Animator>();
				animator.SetFloat("Open",1f);
				soundBank.PlaySoundWithTag("OpenChest",false);
				// GetComponentInParent checks this object first, so it can return this very
				// component, since vp_Collect is a vp_Interactable.
				myself.GetComponentInParent<vp_Interactable>().InteractText = "Search Chest";
				return true;
			}
			else if(state==2)
			{
				state=3;
				inventory.inventory.gun++;
				playerEvent.HUDText.Send("The chest contained a handgun!");	
				inventory.setWeapon(1);
				soundBank.PlaySoundWithTag("Pickup",false);
				myself.GetComponentInParent<vp_Interactable>().InteractText = string.Empty;
				myself.GetComponentInParent<vp_Interactable>().m_InteractCrosshair = null;
				enabled = false;
				return true;
			}
			return true;

		}
		if(myself.tag=="OpenChest1")
		{
		}
		else if(myself.tag=="Log")
		{
			inventory.inventory.logs++;
			playerEvent.HUDText.Send("You collected a "+myself.tag);	
		}
		else if(myself.tag=="Book1")
		{
			menuScript.showBook(1);

		}
		else if(myself.tag=="Book2")
		{
			menuScript.showBook(2);			
			
		}
		else if(myself.tag=="Book3")
		{
			menuScript.showBook(3);			
			
		}
		else if(myself.tag=="Book4")
		{
			menuScript.showBook(4);			
			
		}
		else if(myself.tag=="Book5")
		{
			menuScript.showBook(5);			
			
		}
		else if(myself.tag=="Bottle")
		{
			inventory.inventory.bottles++;
			soundBank.PlaySoundWithTag("Pickup",false);	
			playerEvent.HUDText.Send("You collected a "+myself.tag);	
		}
		else if(myself.tag=="Sulphur")
		{
			inventory.inventory.sulphur++;
			soundBank.PlaySoundWithTag("Pickup",false);	
			playerEvent.HUDText.Send("You collected some sulphur");	
		}
		else if(myself.tag=="Stone")
		{
			inventory.inventory.rocks++;
			soundBank.PlaySoundWithTag("Pickup",false);	
			playerEvent.HUDText.Send("You collected a rock");	
		}
		else if(myself.tag=="IronOre")
		{
			inventory.inventory.ironOre++;
			soundBank.PlaySoundWithTag("Pickup",false);	
			playerEvent.HUDText.Send("You collected an "+myself.tag);	
		}
		else if(myself.tag=="GoldOre")
		{
			inventory.inventory.goldOre++;
			soundBank.PlaySoundWithTag("Pickup",false);	
			playerEvent.HUDText.Send("You collected a "+myself.tag);	
		}
		else if(myself.tag=="SilverOre")
		{
			inventory.inventory.silverOre++;
			soundBank.PlaySoundWithTag("Pickup",false);	
			playerEvent.HUDText.Send("You collected a "+myself.tag);	
		}
		else if(myself.tag=="Apple")
		{
			inventory.inventory.apples++;
			soundBank.PlaySoundWithTag("Pickup",false);	
			playerEvent.HUDText.Send("You collected an "+myself.tag);	
		}
		else if(myself.tag=="Banana")
		{
			inventory.inventory.bananas++;
			soundBank.PlaySoundWithTag("Pickup",false);	
			playerEvent.HUDText.Send("You collected a "+myself.tag);	
		}
		else if(myself.tag=="Mushroom")
		{
			inventory.inventory.mushrooms++;
			soundBank.PlaySoundWithTag("Pickup",false);	
			playerEvent.HUDText.Send("You collected a "+myself.tag);	
		}
		else if(myself.tag=="Fish")
		{
			inventory.inventory.fish++;
			soundBank.PlaySoundWithTag("Pickup",false);	
			playerEvent.HUDText.Send("You collected a "+myself.tag);	
		}
		else if(myself.tag=="Crab")
		{
			inventory.inventory.crabs++;
			soundBank.PlaySoundWithTag("Pickup",false);
			playerEvent.HUDText.Send("You collected a "+myself.tag);	
		}
		else if(myself.tag=="Rope")
		{
			inventory.inventory.rope++;
			soundBank.PlaySoundWithTag("Pickup",false);
			playerEvent.HUDText.Send("You collected some "+myself.tag);	
		}
		else if(myself.tag=="Berries")
		{
			inventory.inventory.berries++;
			soundBank.PlaySoundWithTag("Pickup",false);
			playerEvent.HUDText.Send("You collected some "+myself.tag);	
		}
		else if(myself.tag=="Cotton")
		{
			// A single cotton pickup adds 3 to the count.
			inventory.inventory.cotton++;
			inventory.inventory.cotton++;
			inventory.inventory.cotton++;
			soundBank.PlaySoundWithTag("Pickup",false);
			playerEvent.HUDText.Send("You collected some "+myself.tag);	
		}
		else if(myself.tag.Contains("Enemy"))
		{
			inventory.inventory.rawMeat++;
			inventory.inventory.hide++;
			soundBank.PlaySoundWithTag("Pickup",false);
			playerEvent.HUDText.Send("You collected some raw meat!\nYou collected an animal hide!");	
		}
		else if(myself.tag=="PickAxe")
		{
			inventory.inventory.pickaxe++;
			playerEvent.HUDText.Send("You found a PickAxe!");	
			inventory.setWeapon(3);
			soundBank.PlaySoundWithTag("Pickup",false);
		}
		else if(myself.tag=="Gun")
		{
			 inventory.inventory.gun++;			
			 // Sends TryGiveUnits up from the player with unit type null and 50 units, so the
			 // handgun arrives with 50 units. DontRequireReceiver means no error is raised when
			 // nothing handles the event.
			 vp_TargetEventReturn<vp_UnitType, int, bool>.SendUpwards(player, "TryGiveUnits", null, 50, vp_TargetEventOptions.DontRequireReceiver);
			playerEvent.HUDText.Send("You found a Handgun!");	
			inventory.setWeapon(1);
			soundBank.PlaySoundWithTag("Pickup",false);
		}		
		else if(myself.tag=="Tent")
		{
			// The notification appears only when Save reports success, and the tent returns before
			// Destroy, so it can be used again.
			if(SaveLoad.Save())
			{
				menuScript.notification.GetComponent<NotificationScript>().setNotification("Game Saved!","Your progress has now been saved.","Game");
				menuScript.showNotification();	
			}
			return true;
		}
		else if(myself.tag=="Cave1Exit1")
		{
			loadingScreen.SetActive(true);
			Application.LoadLevel ("Forest");	
			return true;
		}		
		else if(myself.tag.ToLower().Contains("cave") && !myself.tag.ToLower().Contains("exit"))
		{
			if(!Global.isFullVersion)
			{
				//Popup that says you cannot go into a cave as it is the free version.
				menuScript.purchase.GetComponent<PurchaseScript>().show("Not Available In Free Version","","Game");
				menuScript.purchase.GetComponent<PurchaseScript>().gameObject.SetActive(true);
				menuScript.gameObject.SetActive(true);
				return true;

			}
			else
			{

				// The save runs before the scene load, and only Forest1Cave1 has a scene to load
				// here, so only then does the loading screen show.
				if(SaveLoad.Save())
				{
					if(myself.tag=="Forest1Cave1")
					{	
						loadingScreen.SetActive(true);
						Application.LoadLevel ("Cave1");
					}
				}
				return true;
			}
		}
		else if(myself.tag=="Mattress")
		{
			// After the retag, a later call matches none of the branches above and reaches the
			// final else, which plays the pickup sound and destroys the object.
			myself.tag="Exploder";
			exploder.Explode();
			if(SaveLoad.Save())
			{
				menuScript.notification.GetComponent<NotificationScript>().setNotification("Game Saved!","Your progress has now been saved.","Game");
				menuScript.showNotification();	
			}
			return true;

		}		
		else if(myself.tag=="Campfire")
		{
			// This local shadows the fire field cached in Start and is looked up again on every
			// interaction.
			CampfireScript fire=(CampfireScript)GetComponent(typeof(CampfireScript));
			menuScript.cooking.GetComponent<CampfireMenuScript>().SetCampfire(fire);
			menuScript.showCooking();	
			return true;
		}		
		else if(myself.tag=="Workbench")
		{
			WorkbenchScript table=(WorkbenchScript)GetComponent(typeof(WorkbenchScript));
			menuScript.workbench.GetComponent<WorkbenchMenuScript>().SetWorkbench(table);
			menuScript.showWorkbench();	
			return true;
		}	
		else if(myself.tag=="Grindstone")
		{
			GrindstoneScript table=(GrindstoneScript)GetComponent(typeof(GrindstoneScript));
			menuScript.grindstone.GetComponent<GrindstoneMenuScript>().SetGrindstone(table);
			menuScript.showGrindstone();	
			return true;
		}
		else if(myself.tag=="Furnace")
		{
			FurnessScript table=(FurnessScript)GetComponent(typeof(FurnessScript));
			menuScript.furness.GetComponent<FurnessMenuScript>().SetFurness(table);
			menuScript.showFurness();	
			return true;
		}
		else
		{
			// Any unmatched tag still plays the pickup sound and falls through to Destroy.
			soundBank.PlaySoundWithTag("Pickup",false);

		}

		// Reached by every branch that does not return early: resources, food, tools, books,
		// enemies and unmatched tags. Each of these objects is removed after one use.
		Destroy(myself);

		return true;
	}

	/// <summary>
	/// Picks a random clip from SwitchSounds and plays it once at a random pitch. Nothing plays
	/// when there is no source, the list is empty or the chosen entry is null.
	/// </summary>
	public virtual void PlaySound()
	{
		if(AudioSource == null)
			return;
		
		if(SwitchSounds.Count == 0)
			return;
		
		// The integer Random.Range excludes its upper bound, so with 3 clips the index is 0, 1 or
		// 2.
		AudioClip clip = SwitchSounds[Random.Range(0, SwitchSounds.Count)];
		
		if(clip == null)
			return;
		
		// The float Random.Range includes both ends, so the default range gives a pitch from 1.0
		// to 1.5.
		AudioSource.pitch = Random.Range(SwitchPitchRange.x, SwitchPitchRange.y);
		AudioSource.PlayOneShot(clip);
	}


	protected override void OnTriggerEnter(Collider col)
	{
		// Target is recorded for every entering collider, even when the interact type is not
		// Trigger.
		Target = col.gameObject;
		if(InteractType != vp_InteractType.Trigger)
			return;

		bool isRecipient = false;
		foreach(string s in RecipientTags)
		{
			if (col.gameObject.tag == s)
			{
				isRecipient = true;
				break;
			}
		}
		if(!isRecipient)
			return;
	
		// The handler is looked up on the root of the entering collider's hierarchy, so a collider
		// on a child of the player still counts.
		m_Player = col.transform.root.GetComponent<vp_PlayerEventHandler>();
		if(m_Player == null)
			return;
		
		// Interaction is skipped when the player's current interactable has the same collider as
		// the one that entered.
		if(m_Player.Interactable.Get() != null && m_Player.Interactable.Get().GetComponent<Collider>() == col)
			return;
		
		TryInteract(m_Player);
	}




}
