/*
 * Runs the campfire panel. Update copies the player's counts and the campfire's counts into the UI
 * text fields every frame. The button handlers either call the CampfireScript given to SetCampfire
 * or edit the two inventories directly. Start must run before Update or any handler, because they
 * all read the inventory and sound bank it looks up. Cooking needs at least one log in the
 * campfire's inventory. When cooking fails, the handler hides this panel and shows the
 * notification object instead.
 */
using UnityEngine;

public class CampfireMenuScript : MonoBehaviour {
	/// <summary>
	/// Static, so every instance of this class reads and writes the one InventoryScript that the
	/// most recent Start found.
	/// </summary>
	public static InventoryScript inventory;
	public MenuManager mainMenuScript;
	public UnityEngine.UI.Text bottleCount;
	public UnityEngine.UI.Text dirtyWaterCount;
	public UnityEngine.UI.Text cleanWaterCount;
	public UnityEngine.UI.Text mushroomCount;
	public UnityEngine.UI.Text fishCount;
	public UnityEngine.UI.Text cookedFishCount;
	public UnityEngine.UI.Text crabCount;
	public UnityEngine.UI.Text rawMeatCount;
	public UnityEngine.UI.Text rawMeatCount2;
	public UnityEngine.UI.Text dirtyWaterCount2;
	public UnityEngine.UI.Text cookedMeatCount;
	public UnityEngine.UI.Text logCount;
	public UnityEngine.UI.Text charcoalCount;
	public UnityEngine.UI.Text playerLogCount;
	public CampfireScript campfire;
	private SoundBankScript soundBank;
	public GameObject notification;
	private NotificationScript notificationScript;
	public vp_FPController player;
	
	// Use this for initialization
	void Start () {
		inventory = FindObjectOfType(typeof(InventoryScript)) as InventoryScript;
		soundBank = player.GetComponentInChildren(typeof(SoundBankScript)) as SoundBankScript;
		notificationScript = notification.GetComponent(typeof(NotificationScript)) as NotificationScript;
	}
	
	/// <summary>
	/// inventoryBack runs before closeMenu, so the main menu leaves its inventory view before it
	/// closes.
	/// </summary>
	public void setWeapon(int weaponIndex) {
		inventory.setWeapon (weaponIndex);
		MainMenuScript mainMenu = (MainMenuScript)FindObjectOfType(typeof(MainMenuScript));
		mainMenu.inventoryBack();
		mainMenu.closeMenu();
	}
	
	
	// Update is called once per frame
	void Update () {
		// The first three fields show the player's own counts. The rest show the campfire's
		// inventory, so boiled water and cooked meat appear here while they still sit in the
		// campfire.
		playerLogCount.text = inventory.inventory.logs.ToString ();
		bottleCount.text =  inventory.inventory.bottles.ToString ();
		rawMeatCount.text = inventory.inventory.rawMeat.ToString ();


		logCount.text = campfire.GetComponent<CampfireScript> ().getInventory ().logs.ToString ();
		charcoalCount.text = campfire.GetComponent<CampfireScript> ().getInventory ().charcoal.ToString ();
		cleanWaterCount.text = campfire.GetComponent<CampfireScript> ().getInventory ().cleanWater.ToString ();
		cookedMeatCount.text = campfire.GetComponent<CampfireScript> ().getInventory ().cookedMeat.ToString ();
		rawMeatCount2.text =  campfire.GetComponent<CampfireScript>().getInventory ().rawMeat.ToString ();
		// The dirty-water field shows the campfire's bottle count.
		dirtyWaterCount2.text =  campfire.GetComponent<CampfireScript>().getInventory ().bottles.ToString ();

	}
	
	public void AddItem(string itemType)
	{
		campfire.addItem (itemType);
	}
	
	public void AddLog()
	{
		campfire.addLog ();
	}

	
	public void TakeAll()
	{
		campfire.TakeAll ();
	}
	
	public void CookItem(string itemType)
	{
		// This check comes before the item type is looked at, so with zero logs in the campfire
		// even a "Log" request only shows this notice and returns.
		if (campfire.GetComponent<CampfireScript> ().getInventory ().logs < 1)
		{
			// The panel is hidden first so that the notification is the only window showing.
			gameObject.SetActive(false);
			notificationScript.setNotification ("Light Campfire First", "You must light the campfire first. Try adding some wood.","Cooking"); 
			notification.SetActive(true);
			return;
		}
		if (itemType == "Log" && inventory.inventory.logs > 0)
		{
			CampfireScript campfireScript = (CampfireScript)campfire.GetComponent (typeof(CampfireScript));
			// Adds 30 to the campfire's life whenever the player holds at least one log.
			campfireScript.life += 30;
		}
		if (itemType == "Fish" && inventory.inventory.fish > 0)
		{
			// Cooked fish goes straight into the player's inventory, while boiled water and cooked
			// meat go into the campfire's inventory.
			inventory.inventory.fish --;
			inventory.inventory.cookedFish ++;				
			soundBank.PlaySoundWithTag ("Cook", false);
		}
		if (itemType == "Bottle")
		{
			if (inventory.inventory.bottles > 0)
			{
				inventory.inventory.bottles --;
				// Each call turns one of the player's bottles into one clean water held by the
				// campfire.
				campfire.GetComponent<CampfireScript>().getInventory ().cleanWater ++;					
				soundBank.PlaySoundWithTag ("Boil", false);
			}
			else
			{
				gameObject.SetActive(false);
				notificationScript.setNotification ("Not enough materials", "You do not have any dirty water to boil.","Cooking"); 
				notification.SetActive(true);
			}
		}
		if (itemType == "RawMeat")
		{
			if (inventory.inventory.rawMeat > 0)
			{
				inventory.inventory.rawMeat--;
				campfire.GetComponent<CampfireScript>().getInventory ().cookedMeat ++;	
				soundBank.PlaySoundWithTag ("Cook", false);
			}
			else
			{
				gameObject.SetActive(false);
				notificationScript.setNotification ("Not enough materials", "You do not have any food to cook.","Cooking"); 
				notification.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Must be called before Update or any handler runs, since they all dereference campfire.
	/// </summary>
	public void SetCampfire(CampfireScript campfire)
	{
		this.campfire = campfire;
	}
	
	public void Use(string itemType)
	{
		// The main menu closes only when useItem reports that the item was used; otherwise the
		// panel stays open.
		bool used = inventory.useItem (itemType);
		if (used)
		{
			MainMenuScript mainMenu = (MainMenuScript)FindObjectOfType(typeof(MainMenuScript));
			mainMenu.inventoryBack();
			mainMenu.closeMenu();
		}
	}
}
