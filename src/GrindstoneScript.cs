/*
 * Grinds ore into ingots on a timer, keeping a private Inventory that the player's InventoryScript
 * (found in Start) feeds. addAll moves all ore over, and adding a log also starts the timer. grind
 * then takes two ore of the first type that has at least two, in the order iron, silver, gold,
 * makes one ingot, plays the "Grind" sound and schedules itself again after burnLength seconds.
 * Both the ore-adding path and the log path check IsInvoking, so only one chain runs at a time.
 * TakeAll returns results to the player.
 */
using UnityEngine;

public class GrindstoneScript : MonoBehaviour {

	public int life;
	public GameObject fire;
	public GrindstoneScript myself;
	public InventoryScript playerScript;
	public GameObject grindstone;
	public GrindstoneMenuScript grindstoneMenuScript;
	public InventoryMenuScript inventoryMenuScript;
	private Inventory inventory = new Inventory();
	public float burnLength = 40.0f;
	public SoundBankScript soundBank;

	
	
	// Use this for initialization
	void Start () {
		playerScript = FindObjectOfType (typeof(InventoryScript)) as InventoryScript;
		myself = this;
		soundBank = FindObjectOfType (typeof(SoundBankScript)) as SoundBankScript;
	}


	
	public void addAll()
	{
		// Requires some ore of at least one type; otherwise the method changes nothing.
		if (playerScript.inventory.ironOre > 0 || playerScript.inventory.silverOre > 0 || playerScript.inventory.goldOre > 0)
		{
			inventory.ironOre +=  playerScript.inventory.ironOre;
			playerScript.inventory.ironOre = 0;

			inventory.silverOre +=  playerScript.inventory.silverOre;
			playerScript.inventory.silverOre = 0;

			inventory.goldOre +=  playerScript.inventory.goldOre;	
			playerScript.inventory.goldOre = 0;			
			
			// Guarded so that a pending grind is not scheduled a second time.
			if (!IsInvoking("grind"))
				Invoke("grind", burnLength);			
		}
	}
	
	public void setInventory(Inventory inventory)
	{
		// A null argument gives a new empty Inventory. Any other argument is stored by reference,
		// not copied.
		if (inventory == null)
			this.inventory = new Inventory ();
		else
			this.inventory = inventory;
	}
	
	public Inventory getInventory()
	{
		// Returns the live object, so changes made by a caller alter the grindstone's counts
		// directly.
		return inventory;
	}

	public void grind()
	{
		// Example: goldOre 3 with no iron or silver gives one gold ingot and leaves 1 ore, which
		// stays on the grindstone because the next call finds no type with two.
		if (inventory.ironOre > 1)
		{
			soundBank.PlaySoundWithTag ("Grind", false);
			inventory.ironOre--;
			inventory.ironOre--;
			inventory.ironIngot++;
			Invoke("grind", burnLength);
		}
		else if (inventory.silverOre > 1)
		{
			soundBank.PlaySoundWithTag ("Grind", false);
			inventory.silverOre--;
			inventory.silverOre--;
			inventory.silverIngot++;
			Invoke("grind", burnLength);
		}
		else if (inventory.goldOre > 1)
		{
			soundBank.PlaySoundWithTag ("Grind", false);
			inventory.goldOre--;
			inventory.goldOre--;
			inventory.goldIngot++;
			Invoke("grind", burnLength);
		}
	}

	public void restartFire()
	{
		// Always schedules grind, even if a call is already pending and even if there is no ore.
		Invoke("grind", burnLength);			
	}

	public void addItem(string itemType)
	{
		if (itemType == "Log")
		{
			// Lacking the item ends the method; the player's count never goes negative.
			if (playerScript.inventory.logs < 1)
				return;	
			playerScript.inventory.logs--;
			inventory.logs++;
			// Switches the fire object on as soon as a log goes in, whether or not there is ore to
			// grind.
			fire.SetActive(true);
			if (!IsInvoking("grind"))
				Invoke("grind", burnLength);			

		}
		
		if (itemType == "RawMeat")
		{	
			if (playerScript.inventory.rawMeat < 1)
				return;	
			playerScript.inventory.rawMeat--;
			inventory.rawMeat++;
			if (!IsInvoking("burn"))
				Invoke("burn", burnLength);			
		}
		
		if (itemType == "Bottle")
		{
			if (playerScript.inventory.bottles < 1)
				return;	
			playerScript.inventory.bottles--;		
			inventory.bottles++;			
			if (!IsInvoking("burn"))
				Invoke("burn", burnLength);			
		}
	}

	public void addLog()
	{
		if (playerScript.inventory.logs < 1)
			return;

		playerScript.inventory.logs--;
		inventory.logs++;
		fire.SetActive(true);
		if (!IsInvoking("burn"))
			Invoke("burn", burnLength);			
	}

	
	/// <summary>
	/// This returns cooking outputs plus unused bottles and raw meat. Ingots go back too; ore is
	/// not moved here.
	/// </summary>
	public void TakeAll()
	{
		playerScript.inventory.ironIngot += inventory.ironIngot;	
		inventory.ironIngot = 0;		
		playerScript.inventory.silverIngot += inventory.silverIngot;	
		inventory.silverIngot = 0;			
		playerScript.inventory.goldIngot += inventory.goldIngot;	
		inventory.goldIngot = 0;		
		playerScript.inventory.charcoal += inventory.charcoal;		
		inventory.charcoal = 0;
		playerScript.inventory.cleanWater += inventory.cleanWater;		
		inventory.cleanWater = 0;
		playerScript.inventory.cookedMeat += inventory.cookedMeat;		
		inventory.cookedMeat = 0;
		playerScript.inventory.bottles += inventory.bottles;		
		inventory.bottles = 0;
		playerScript.inventory.rawMeat += inventory.rawMeat;		
		inventory.rawMeat = 0;
	}
	void Update () {		
		// Searches for the grindstone menu once per frame until one exists.
		if (grindstoneMenuScript == null)
			grindstoneMenuScript = FindObjectOfType(typeof(GrindstoneMenuScript)) as GrindstoneMenuScript;		
		
		if (grindstoneMenuScript != null && grindstoneMenuScript.grindstone == null)
			return;
	}
}
