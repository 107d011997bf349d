/*
 * Holds the player's item counts and turns an item name chosen in the menu into its effect.
 * useItem checks that the count is above zero, then does one of four things: spends food or water
 * and lowers hunger or thirst on PlayerScript (never below zero), heals with a bandage, equips a
 * tool through vp_FPWeaponHandler, or, for buildables, closes the menu and calls PlaceObject.
 * PlaceObject saves the current weapon index, switches to index 0 and shows a preview whose
 * PlaceObjectScript carries the item name. The buildable branches leave their count unchanged;
 * constumeItem is the separate by-name decrement. Awake must have cached playerScript,
 * PlayerEvents and mainMenuScript from Player before any of this runs.
 */
using UnityEngine;
using UnityEngine.UI;

//
// This script controls the managing of the players inventory for both inventory menu functions and local player inventory functions.
// It also handles the crafting system via the crafting script.
//

public class InventoryScript : MonoBehaviour 
{
	/// <summary>
	/// InventoryMenuScript.Update reads these counts every frame, and LoadingScript swaps in the
	/// whole object from a save, so keep a reference to this field rather than to the object it
	/// holds.
	/// </summary>
	public Inventory inventory;

	private CraftingScript crafting;
	
	public GameObject[] inventoryItems;
	public bool showGUI;
	public vp_Message AddHealth;
	public GameObject Player;

	// Use these objects to communicate with the player and playerscript (playerscript controls the player stats)
	private vp_FPPlayerEventHandler PlayerEvents;
	/// <summary>
	/// Whatever is assigned in the inspector is replaced in Start by the SoundBankScript found
	/// under Player.
	/// </summary>
	public SoundBankScript soundbank;

	/// <summary>
	/// PlaceObject sets this to true; nothing in this class sets it back to false.
	/// </summary>
	public bool isBuilding = false;
	public GameObject mainMenu;
	public MainMenuScript mainMenuScript;	
	public GameObject buildableCampfire;
	public GameObject buildableTent;
	public GameObject buildableGrindstone;
	public GameObject buildableFurnace;
	public GameObject buildableWorkbench;
	public GameObject buildableFence;
	
	public GameObject buildableBrickWall;
	public GameObject buildableBrickFoundation;
	public GameObject buildableMattress;
	public GameObject buildableBrickDoorFrame;
	public GameObject buildableBrickRoof;
	
	public GameObject buildableWoodFoundation;
	public GameObject buildableWoodWall;
	public GameObject buildableWoodDoorFrame;
	public GameObject buildableWoodRoof;

	private vp_PlayerEventHandler playerEventHandler;

	public PlayerScript playerScript;
	
	/// <summary>
	/// Stays -1 until PlaceObject stores the weapon index that was active before it switched to
	/// index 0.
	/// </summary>
	public int lastWeapon = -1;
	public float maxThirstHunger = 867f;

	/// <summary>
	/// Lowers exactly one counter, picked by the else-if chain, by one. It does not test the count
	/// first, so a count of 0 becomes -1. Names that are not listed change nothing.
	/// </summary>
	public void constumeItem(string itemType)
	{
		if(itemType == "Apple")
		{
			this.inventory.apples -= 1;
		}

		else if(itemType == "Mushroom")
		{
			this.inventory.mushrooms--;
		}

		else if(itemType == "Banana")
		{
			this.inventory.bananas--;
		}

		else if (itemType == "Carrot")
		{
			this.inventory.carrots -= 1;
		}

		else if(itemType == "Bottle")
		{
			this.inventory.bottles--;
		}

		else if(itemType == "CleanWater")
		{
			this.inventory.cleanWater--;
		}

		else if (itemType == "Bandage")
		{
			this.inventory.bandages--;
		}

		else if(itemType == "RawMeat")
		{
			this.inventory.rawMeat--;
		}
		else if(itemType == "CookedMeat")
		{
			this.inventory.cookedMeat--;
		}
		else if(itemType == "Berries")
		{
			this.inventory.berries--;
		}

		else if(itemType == "Campfire")
		{			
			this.inventory.campfire--;
		}
		else if(itemType == "Mattress")
		{			
			this.inventory.mattress--;
		}
		else if(itemType == "BrickWall")
		{			
			this.inventory.brickwall--;
		}
		else if(itemType == "BrickDoorFrame")
		{			
			this.inventory.brickdoorframe--;
		}
		else if(itemType == "WoodFoundation")
		{			
			this.inventory.woodfoundation--;
		}
		else if(itemType == "WoodWall")
		{			
			this.inventory.woodwall--;
		}
		else if(itemType == "WoodDoorFrame")
		{			
			this.inventory.wooddoorframe--;
		}
		else if(itemType == "WoodRoof")
		{			
			this.inventory.woodroof--;
		}
		else if(itemType == "BrickRoof")
		{			
			this.inventory.brickroof--;
		}
		else if(itemType == "BrickFoundation")
		{			
			this.inventory.brickfoundation--;
		}
		else if(itemType == "Grindstone")
		{			
			this.inventory.grindstone--;
		}
		else if(itemType == "Furnace")
		{			
			this.inventory.furness--;
		}
		else if(itemType == "WorkBench")
		{			
			this.inventory.workbench--;
		}
		else if(itemType == "Tent")
		{			
			this.inventory.tent--;
		}

		else
		{
			// Any other name lands here, including items useItem handles such as DirtyWater, Axe
			// or the tools, so only an error is logged.
			Debug.LogError ("Cannto remove item from inventory: " + itemType);
		}
	}

	/// <summary>
	/// Player and mainMenu must be assigned in the inspector. Unity runs Awake before OnEnable, so
	/// PlayerEvents is already set when OnEnable registers.
	/// </summary>
	private void Awake()
	{
		this.playerScript = this.Player.transform.GetComponent<PlayerScript>();
		this.PlayerEvents = this.Player.transform.GetComponent<vp_FPPlayerEventHandler>();
		this.mainMenuScript = this.mainMenu.GetComponent<MainMenuScript>();
	}

	/// <summary>
	/// The handler is looked up on each call rather than cached.
	/// </summary>
	public int getWeapon()
	{
		return this.Player.GetComponent<vp_FPWeaponHandler>().CurrentWeaponIndex;
	}
	
	public void setWeapon(int weaponIndex)
	{
		this.Player.GetComponent<vp_FPWeaponHandler>().SetWeapon(weaponIndex);
	}
	
	// Use these! Don't worry too much what they do - just use em.
	protected virtual void OnEnable()
	{
		// Registering hooks this component into the vp event handler. OnDisable undoes it, so the
		// pair stays balanced across enable and disable.
		if (this.PlayerEvents != null)
		{
			this.PlayerEvents.Register(this);
		}
	}
	
	protected virtual void OnDisable()
	{
		if (this.PlayerEvents != null)
		{
			this.PlayerEvents.Unregister(this);
		}
	}

	public void cancelBuild()
	{
		// Only the object tagged Buildables is searched. Iterating its Transform visits direct
		// children only, and each one is hidden, which closes any open placement preview.
		GameObject objectPreview = GameObject.FindGameObjectWithTag ("Buildables");
		foreach (Transform preview in objectPreview.transform)
		{
			preview.gameObject.SetActive(false);
		}
	}

	// Use an item in your inventory.
	public bool useItem(string itemType)
	{	
		// This runs on every call, even one that later returns false, so any open preview is
		// always hidden first.
		cancelBuild ();

		// Check if you have more than 0 of thie item, in which case process it.		
		if(itemType == "Apple" && this.inventory.apples > 0)
		{
			// Decrease the amount of that item by one in your total inventory
			this.inventory.apples--;
			
			// This controls your hunger.
			if(this.playerScript.hunger - 300f < 0f) this.playerScript.hunger = 0f;
			else this.playerScript.hunger -= 300f;
			
			// Play an eat apple sound
			soundbank.PlaySoundWithTag("EatApple", false);
			return true;
		}
		
		// Mushroom, Banana and Carrot follow the Apple rule of hunger minus 300, clamped at zero.
		// Hunger 250 gives 250 - 300 < 0, so it becomes 0. Hunger 500 becomes 200.
		if(itemType == "Mushroom" && this.inventory.mushrooms > 0)
		{
			this.inventory.mushrooms--;
			
			// This controls your hunger.
			if(this.playerScript.hunger - 300f < 0f) this.playerScript.hunger = 0f;
			else this.playerScript.hunger -= 300f;
			
			soundbank.PlaySoundWithTag("Eat", false);
			return true;
		}
		
		if(itemType == "Banana" && this.inventory.bananas > 0)
		{
			// This controls your hunger.
			this.inventory.bananas--;
			
			if(this.playerScript.hunger - 300f < 0f) this.playerScript.hunger = 0f;
			else this.playerScript.hunger -= 300f;
			
			soundbank.PlaySoundWithTag("Eat", false);
			return true;
		}
		
		if(itemType == "Carrot" && this.inventory.carrots > 0)
		{
			// This controls your hunger.
			this.inventory.carrots -= 1;

			if(this.playerScript.hunger - 300f < 0f) this.playerScript.hunger = 0f;
			else this.playerScript.hunger -= 300f;

			soundbank.PlaySoundWithTag("Eat", false);
			return true;
		}
		
		// Dirty water is flagged - you can alter this as you would like - it has thirst affects as well as bad health affects.		
		if(itemType == "DirtyWater" && this.inventory.bottles > 0)
		{
			// Dirty water comes from the bottles count and gives back an empty bottle. Thirst
			// drops by 400, clamped at zero, and the player also takes a small damage event.
			this.inventory.bottles--;
			this.inventory.emptybottles++;
			
			if(this.playerScript.thirst - 400f < 0f) this.playerScript.thirst = 0f;
			else this.playerScript.thirst -= 400f;
			
			// Process damage on the player, damage amount is not real.
			soundbank.PlaySoundWithTag("Drink", false);
			this.PlayerEvents.TakeDamageValue.Send(0.1f);
			soundbank.PlaySoundWithTag("Hurt", false);
			return true;
		}
		
		// Clean water is useful	
		if(itemType == "CleanWater" && this.inventory.cleanWater > 0)
		{
			this.inventory.cleanWater--;
			// Both water kinds return an empty bottle, so emptybottles rises by one each time a
			// bottle is drunk.
			this.inventory.emptybottles++;
			
			if(this.playerScript.thirst - 500f < 0f) this.playerScript.thirst = 0f;
			else this.playerScript.thirst -= 500f;
			
			// Play a drink sound to indicate you're drinking
			soundbank.PlaySoundWithTag("Drink", false);
			return true;
		}
		
		if(itemType == "Bandage" && this.inventory.bandages > 0)
		{
			this.inventory.bandages--;
			
			// Get the health of the player
			float hp = this.PlayerEvents.Health.Get();
			// Health is read on a 0 to 1 scale, and a bandage adds 0.5 capped at 1. For hp 0.3, 30
			// + 50 = 80 is not above 100, so health becomes 0.8. For hp 0.7, 120 > 100, so health
			// becomes 1.
			this.PlayerEvents.Health.Set(((hp * 100) + 50) > 100 ? 1 : hp + 0.5f);
			return true;
		}

		// Weapon indices used here are Gun 1, Axe 2, PickAxe 3 and Torch 4; PlaceObject switches
		// to 0. Axe is equipped without any count check, so this branch returns true whenever it
		// is asked for.
		if(itemType == "Axe")
		{
			setWeapon(2);
			soundbank.PlaySoundWithTag("Pickup", false);
			// When this returns true, InventoryMenuScript.Use also closes its menu.
			this.mainMenuScript.closeMenu();
			return true;
		}
		if(itemType == "PickAxe" && this.inventory.pickaxe > 0)
		{
			setWeapon(3);
			soundbank.PlaySoundWithTag("Pickup", false);
			this.mainMenuScript.closeMenu();
			return true;
		}
		if(itemType == "Torch" && this.inventory.torch > 0)
		{
			setWeapon(4);
			soundbank.PlaySoundWithTag("Pickup", false);
			this.mainMenuScript.closeMenu();
			return true;
		}
		if(itemType == "Gun" && this.inventory.gun > 0)
		{
			setWeapon(1);
			soundbank.PlaySoundWithTag("GunWield", false);
			this.mainMenuScript.closeMenu();
			return true;
		}
		
		// Raw meat takes hunger down by 400 like cooked meat, but also sends the same 0.1 damage
		// and hurt sound as dirty water.
		if(itemType == "RawMeat" && this.inventory.rawMeat > 0)
		{
			this.inventory.rawMeat--;
			if(this.playerScript.hunger - 400f < 0f) this.playerScript.hunger = 0f;
			else this.playerScript.hunger -= 400f;
			
			soundbank.PlaySoundWithTag("Eat", false);
			this.PlayerEvents.TakeDamageValue.Send(0.1f);
			soundbank.PlaySoundWithTag("Hurt", false);
			return true;
		}
		
		if(itemType == "CookedMeat" && this.inventory.cookedMeat > 0)
		{
			this.inventory.cookedMeat--;
			if(this.playerScript.hunger - 400f < 0f) this.playerScript.hunger = 0f;
			else this.playerScript.hunger -= 400f;
			
			soundbank.PlaySoundWithTag("Eat", false);
			return true;
		}
		
		// Berries are the only item that lowers both hunger and thirst, by 100 each, with each
		// value clamped at zero on its own.
		if(itemType == "Berries" && this.inventory.berries > 0)
		{
			this.inventory.berries--;
			
			if(this.playerScript.hunger - 100f < 0f) this.playerScript.hunger = 0f;
			else this.playerScript.hunger -= 100f;
			
			if(this.playerScript.thirst - 100f < 0f) this.playerScript.thirst = 0f;
			else this.playerScript.thirst -= 100f;
			
			soundbank.PlaySoundWithTag("Eat", false);
			return true;
		}
		
		// Everything below this comment is craftable, meaning it is moved to the front of your crosshair using the PlaceObject script.
		
		if(itemType == "Campfire" && this.inventory.campfire > 0)
		{			
			// In the buildable branches the menu closes before the preview appears, and the count
			// is not lowered here. A count of 0 skips the branch, so useItem returns false.
			this.mainMenuScript.closeMenu();
			this.PlaceObject(itemType);
			return true;
		}
		if(itemType == "Mattress" && this.inventory.mattress > 0)
		{
			this.mainMenuScript.closeMenu();
			this.PlaceObject(itemType);
			return true;
		}
		if(itemType == "BrickWall" && this.inventory.brickwall > 0)
		{			
			this.mainMenuScript.closeMenu();
			this.PlaceObject(itemType);
			return true;
		}
		
		if(itemType == "BrickDoorFrame" && this.inventory.brickdoorframe > 0)
		{			
			this.mainMenuScript.closeMenu();
			this.PlaceObject(itemType);
			return true;
		}
		if(itemType == "WoodFoundation" && this.inventory.woodfoundation > 0)
		{
			this.mainMenuScript.closeMenu();
			this.PlaceObject(itemType);
			return true;
		}
		
		if(itemType == "WoodWall" && this.inventory.woodwall > 0)
		{
			this.mainMenuScript.closeMenu();
			this.PlaceObject(itemType);
			return true;
		}
		
		if(itemType == "WoodDoorFrame" && this.inventory.wooddoorframe > 0)
		{
			this.mainMenuScript.closeMenu();
			this.PlaceObject(itemType);
			return true;
		}
		
		if(itemType == "WoodRoof" && this.inventory.woodroof > 0)
		{
			this.mainMenuScript.closeMenu();
			this.PlaceObject(itemType);
			return true;
		}
		
		if(itemType == "BrickRoof" && this.inventory.brickroof > 0)
		{
			this.mainMenuScript.closeMenu();
			this.PlaceObject(itemType);
			return true;
		}
		
		if(itemType == "BrickFoundation" && this.inventory.brickfoundation > 0)
		{
			this.mainMenuScript.closeMenu();
			this.PlaceObject(itemType);
			return true;
		}
		if(itemType == "Grindstone" && this.inventory.grindstone > 0)
		{
			this.mainMenuScript.closeMenu();
			this.PlaceObject(itemType);
			return true;
		}
		
		if(itemType == "Furnace" && this.inventory.furness > 0)
		{
			this.mainMenuScript.closeMenu();
			this.PlaceObject(itemType);
			return true;
		}
		
		if(itemType == "WorkBench" && this.inventory.workbench > 0)
		{
			this.mainMenuScript.closeMenu();
			this.PlaceObject(itemType);
			return true;
		}
		
		if(itemType == "Tent" && this.inventory.tent > 0)
		{
			this.mainMenuScript.closeMenu();
			this.PlaceObject(itemType);
			return true;
		}
		// An unknown name or a zero count ends here. The false result keeps
		// InventoryMenuScript.Use from closing the menu, but cancelBuild has already run.
		return false;
	}

	// Places an object into the front of your crosshair for active building.
	public bool PlaceObject(string itemType)
	{
		// Workaround to re-set weapon code.
		this.lastWeapon = this.Player.GetComponent<vp_FPWeaponHandler>().CurrentWeaponIndex;
		// The current index must be stored before this switch; switching first would record 0 in
		// lastWeapon.
		this.setWeapon (0);
		
		// This is set before the branch is chosen, so it also holds for the lookup path at the
		// end.
		isBuilding = true;
		if(itemType == "Campfire")
		{
			// Each named buildable uses its preview assigned in the inspector. itemType is written
			// before SetActive so the preview carries the right name from the moment it becomes
			// active.
			PlaceObjectScript preview = this.buildableCampfire.GetComponent<PlaceObjectScript>();
			preview.itemType = itemType;
			this.buildableCampfire.SetActive(true);
		}

		else if(itemType == "Mattress")
		{
			PlaceObjectScript preview = this.buildableMattress.GetComponent<PlaceObjectScript>();
			preview.itemType = itemType;
			this.buildableMattress.SetActive(true);		
		}

		else if(itemType == "Tent")
		{
			PlaceObjectScript preview = this.buildableTent.GetComponent<PlaceObjectScript>();
			preview.itemType = itemType;
			this.buildableTent.SetActive(true);
		}
		
		else if(itemType == "WorkBench")
		{
			PlaceObjectScript preview = this.buildableWorkbench.GetComponent<PlaceObjectScript>();
			preview.itemType = itemType;
			this.buildableWorkbench.SetActive(true);
		}
		
		else if(itemType == "Furnace")
		{
			PlaceObjectScript preview = this.buildableFurnace.GetComponent<PlaceObjectScript>();
			preview.itemType = itemType;
			this.buildableFurnace.SetActive(true);
		}
		
		else if(itemType == "Grindstone")
		{
			PlaceObjectScript preview = this.buildableGrindstone.GetComponent<PlaceObjectScript>();
			preview.itemType = itemType;
			this.buildableGrindstone.SetActive(true);
		}
		
		else if(itemType == "BrickWall")
		{
			PlaceObjectScript preview = this.buildableBrickWall.GetComponent<PlaceObjectScript>();
			preview.itemType = itemType;
			this.buildableBrickWall.SetActive(true);
		}
		
		else if(itemType == "BrickFoundation")
		{
			PlaceObjectScript preview = this.buildableBrickFoundation.GetComponent<PlaceObjectScript>();
			preview.itemType = itemType;
			this.buildableBrickFoundation.SetActive(true);
		}
		
		else if(itemType == "BrickDoorFrame")
		{
			PlaceObjectScript preview = this.buildableBrickDoorFrame.GetComponent<PlaceObjectScript>();
			preview.itemType = itemType;
			this.buildableBrickDoorFrame.SetActive(true);
		}
		
		else if(itemType == "BrickRoof")
		{
			PlaceObjectScript preview = this.buildableBrickRoof.GetComponent<PlaceObjectScript>();
			preview.itemType = itemType;
			this.buildableBrickRoof.SetActive(true);
		}

		else
		{
			// Names without a branch above, such as WoodFoundation, WoodWall, WoodDoorFrame and
			// WoodRoof, are found as a child named exactly itemType under the player's object.
			GameObject buildable = Global.getChildGameObject(this.playerScript.gameObject, itemType);
			PlaceObjectScript preview = buildable.GetComponent<PlaceObjectScript>();
			preview.itemType = itemType;
			buildable.SetActive(true);
		}

		// Every path returns true, so callers cannot tell from the result whether a preview was
		// shown.
		return true;
	}
	
	private void Start()
	{
		// This runs after Awake, so a useItem call made before Start would still use the
		// inspector's soundbank.
		this.soundbank = this.Player.GetComponentInChildren(typeof(SoundBankScript)) as SoundBankScript;
	}

	public void show()
	{
		
	}

	private void Update()
	{
		
	}

	private void OnGUI()
	{
		
	}
}
