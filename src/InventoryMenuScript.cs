using System;
using UnityEngine;
using UnityEngine.UI;

//
// This script controls the main player inventory menu system in the title screen.
// If you plan on changing, adding or removing any kind of items or craftable objects from the game, this script will be of interest.
//

public class InventoryMenuScript : MonoBehaviour 
{
	/// <summary>
	/// Start replaces this with the first InventoryScript found in the scene, so an inspector value
	/// only holds until then.
	/// </summary>
	public InventoryScript inventory;
	public MenuManager mainMenuScript;

	// Each of your items in your game will need their own prefab - a 3D object that is attached to your player - when placing this script into the menu hierarchy
	// it should show up in the right-click menu as an option.
	public GameObject logs;
	public GameObject rocks;

	public GameObject emptybottles;
	public GameObject bottles;
	public GameObject cleanWater;
	public GameObject apples;
	public GameObject bananas;
	public GameObject clay;
	public GameObject mushrooms;

	public GameObject cloth;
	public GameObject fish;
	public GameObject cookedFish;
	public GameObject crabs;
	public GameObject rope;
	
	public GameObject rawMeat;
	public GameObject cookedMeat;

	public GameObject ironOre;
	public GameObject silverOre;
	public GameObject goldOre;

	public GameObject cookingPot;

	public GameObject berries;
	
	public GameObject hide;
	public GameObject charcoal;
	public GameObject waterpouch;
	public GameObject cotton;
	public GameObject thread;
	
	public GameObject tent;
	public GameObject bandages;
	public GameObject sulphur;
	public GameObject bullets;

	public GameObject grindstone;
	public GameObject furnace;
	public GameObject workbench;
	public GameObject ironIngot;
	public GameObject silverIngot;
	public GameObject goldIngot;

	public GameObject brickwall;
	public GameObject brickfoundation;
	public GameObject brickdoorframe;

	public GameObject mattress;
	public GameObject brickroof;

	public GameObject woodfoundation;
	public GameObject woodwall;
	public GameObject wooddoorframe;
	public GameObject woodroof;

	public Text itemDetailsTitle;
	public Text itemDetailsCount;
	public Image itemDetailsImage;
	public Text itemDetailsText;
	public Text itemDetailsButtonText;

	public GameObject axe;
	public GameObject pickaxe;
	public GameObject torch;
	public GameObject gun;
	public GameObject campfire;

	private SoundBankScript soundBank;
	private MainMenuScript menu;

	public string currentPage = "Food";

	public GameObject foodPage;
	public GameObject weaponsPage;
	public GameObject medicalPage;
	public GameObject structuresPage;
	public GameObject materialsPage;
	public GameObject clothingPage;

	public vp_FPController player;

	/// <summary>
	/// Start shows only the Food page, matching the default of currentPage.
	/// </summary>
	private void Start()
	{
		inventory = FindObjectOfType(typeof(InventoryScript)) as InventoryScript;
		soundBank = player.GetComponentInChildren(typeof(SoundBankScript)) as SoundBankScript;
		menu = FindObjectOfType(typeof(MainMenuScript)) as MainMenuScript;

		this.foodPage.SetActive(true);
		this.weaponsPage.SetActive(false);
		this.materialsPage.SetActive(false);
		this.medicalPage.SetActive(false);
		this.structuresPage.SetActive(false);
		this.clothingPage.SetActive(false);
	}

	/// <summary>
	/// Reopening the menu returns to the page that was open last, since currentPage keeps its value
	/// while the object is disabled.
	/// </summary>
	private void OnEnable()
	{
		this.openPage(this.currentPage);
	}

	/// <summary>
	/// Equipping from the menu also leaves the inventory view and closes the menu, so the player is
	/// straight back in the game.
	/// </summary>
	public void setWeapon(int weaponIndex)
	{
		inventory.setWeapon(weaponIndex);
		this.menu.inventoryBack();
		this.menu.closeMenu();
	}

	// Constantly update the amount of items in various menus based on what the local player has.
	// Can be expensive without some level of stack checking - but acceptable for now.
	private void Update()
	{
		// Each frame only the page currently shown has its counts refreshed; the other pages keep
		// the numbers from when they were last open.
		if(this.currentPage == "Food")
		{
			this.setInventoryCount("Apple", this.inventory.inventory.apples);
			this.setInventoryCount("Mushroom", this.inventory.inventory.mushrooms);
			this.setInventoryCount("EmptyBottle", this.inventory.inventory.emptybottles);
			this.setInventoryCount("DirtyWater", this.inventory.inventory.bottles);
			this.setInventoryCount("CleanWater", this.inventory.inventory.cleanWater);
			this.setInventoryCount("RawMeat", this.inventory.inventory.rawMeat);
			this.setInventoryCount("CookedMeat", this.inventory.inventory.cookedMeat);
			this.setInventoryCount("Berries", this.inventory.inventory.berries);	
		}

		if(this.currentPage == "Weapons")
		{
			this.setInventoryCount("Bullets", this.inventory.inventory.bullets);
		}
		
		if(this.currentPage == "Materials")
		{
			this.setInventoryCount("Logs", this.inventory.inventory.logs);
			this.setInventoryCount("Rocks", this.inventory.inventory.rocks);
			
			this.setInventoryCount("IronOre", this.inventory.inventory.ironOre);
			this.setInventoryCount("SilverOre", this.inventory.inventory.silverOre);
			this.setInventoryCount("GoldOre", this.inventory.inventory.goldOre);
			this.setInventoryCount("IronIngot", this.inventory.inventory.ironIngot);
			this.setInventoryCount("SilverIngot", this.inventory.inventory.silverIngot);
			this.setInventoryCount("GoldIngot", this.inventory.inventory.goldIngot);

			this.setInventoryCount("Hide", this.inventory.inventory.hide);
			this.setInventoryCount("Cotton", this.inventory.inventory.cotton);
			this.setInventoryCount("Thread", this.inventory.inventory.thread);
			this.setInventoryCount("Cloth", this.inventory.inventory.cloth);

			this.setInventoryCount("Charcoal", this.inventory.inventory.charcoal);
			this.setInventoryCount("Sulphur", this.inventory.inventory.sulphur);
			this.setInventoryCount("Clay", this.inventory.inventory.clay);
		}

		if(this.currentPage == "Medical")
		{
			this.setInventoryCount("Bandage", this.inventory.inventory.bandages);
		}
		
		if(this.currentPage == "Clothing")
		{
			// The Clothing page has no counts, so it is only kept active here.
			this.clothingPage.SetActive(true);
		}
		
		if(this.currentPage == "Structures")
		{
			this.setInventoryCount("Furnace", this.inventory.inventory.furness);
			this.setInventoryCount("Campfire", this.inventory.inventory.campfire);
			this.setInventoryCount("WorkBench", this.inventory.inventory.workbench);

			this.setInventoryCount("Tent", this.inventory.inventory.tent);
			this.setInventoryCount("Mattress", this.inventory.inventory.mattress);

			this.setInventoryCount("BrickFoundation", this.inventory.inventory.brickfoundation);
			this.setInventoryCount("BrickWall", this.inventory.inventory.brickwall);
			this.setInventoryCount("BrickRoof", this.inventory.inventory.brickroof);
			this.setInventoryCount("BrickDoorFrame", this.inventory.inventory.brickdoorframe);

			this.setInventoryCount("WoodWall", this.inventory.inventory.woodwall);
			this.setInventoryCount("WoodFoundation", this.inventory.inventory.woodfoundation);
			this.setInventoryCount("WoodRoof", this.inventory.inventory.woodroof);
			this.setInventoryCount("WoodDoorFrame", this.inventory.inventory.wooddoorframe);
		}
	}

	// Update the images and text fields of specific GameObject with the items count.
	private void setInventoryCount(string name, int count)
	{
		try
		{
			// The name must match a child GameObject under this menu with a Text somewhere beneath
			// it. A missing child or Text is caught and logged, which repeats every frame while
			// that page is open.
			GameObject obj = Global.getChildGameObject(this.gameObject, name);
			obj.GetComponentInChildren<Text>().text = count.ToString();
		}
		catch(Exception)
		{
			Debug.LogError("setInventoryCount failed: " + name);
		}
	}

	// Opens a new page - two pages can't be open at the same time.
	public void openPage(string toPage)
	{
		// Every page is hidden first so that at most one is ever visible.
		this.foodPage.SetActive(false);
		this.weaponsPage.SetActive(false);
		this.materialsPage.SetActive(false);
		this.medicalPage.SetActive(false);
		this.structuresPage.SetActive(false);
		this.clothingPage.SetActive(false);

		// currentPage is set even for a name that matches no page. All pages then stay hidden and
		// Update refreshes nothing.
		this.currentPage = toPage;

		if(toPage == "Food")
		{
			this.foodPage.SetActive(true);
		}
		
		if(toPage == "Weapons")
		{
			this.weaponsPage.SetActive(true);
		}

		if(toPage == "Materials")
		{
			this.materialsPage.SetActive(true);
		}

		if(toPage == "Medical")
		{
			this.medicalPage.SetActive(true);
		}

		if(toPage == "Clothing")
		{
			this.clothingPage.SetActive(true);
		}

		if(toPage == "Structures")
		{
			this.structuresPage.SetActive(true);
		}
	}

	// When clicking an item in your inventory - if it's something that needs to be cooked in order to be useful, call this function.
	public void CookItem(string itemType)
	{
		// A log only extends the life of the campfire in the campfire field, by 30.
		if(itemType == "Log" && this.inventory.inventory.logs > 0)
		{
			CampfireScript campfireScript = this.campfire.GetComponent(typeof(CampfireScript)) as CampfireScript;
			campfireScript.life += 30;
		}

		if(itemType == "Fish" && this.inventory.inventory.fish > 0)
		{
			this.inventory.inventory.fish--;
			this.inventory.inventory.cookedFish++;

			this.soundBank.PlaySoundWithTag("Cook", false);
		}

		// Boiling turns one dirty bottle into one clean water and only runs when at least one
		// dirty bottle is held.
		if(itemType == "Bottle" && this.inventory.inventory.bottles > 0)
		{
			this.inventory.inventory.bottles--;
			this.inventory.inventory.cleanWater++;

			this.soundBank.PlaySoundWithTag("Boil", false);
		}
	}

	// When using this script, craftable objects don't need a usable call - due to the fact that they are moved into the hierarchy and used in a different way - but all the 
	// consumables and weapons do. Anything that needs to respond to a "Use" action call should be put in the below section.
	public void Use(string itemType)
	{
		// The menu closes only when useItem reports that something was consumed, equipped or put
		// up for placement. A false result leaves the menu open.
		bool usedItem = this.inventory.useItem(itemType);
		
		if(usedItem)
		{
			this.menu.inventoryBack();
			this.menu.closeMenu();
		}
	}

	// Show details of an item in your menu system based on its inventory type.
	public void showDetails(string itemType)
	{
		Image image;
		string action = string.Empty;
		
		// Gun requires special handling due to the mod within gun and the variation between prefabs / the real world object being used.
		if(itemType == "Gun")
		{
			// The Equip action is offered only while at least one gun is held. Otherwise the
			// action stays an empty string.
			if(this.inventory.inventory.gun > 0)
			{
				action = "Equip";
			}

			image = this.gun.transform.Find("ItemImage").GetComponent<Image>();
		}
		else
		{
			// Other items need a child named exactly as itemType with an "ItemImage" child holding
			// an Image.
			GameObject obj = Global.getChildGameObject(this.gameObject, itemType);
			image = obj.transform.Find("ItemImage").GetComponent<Image>();
		}

		// The last argument tells the details view that it was opened from the inventory.
		this.menu.itemDetailsShow(itemType, image, false, action, "Inventory");
	}
}
