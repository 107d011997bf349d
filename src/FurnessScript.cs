/*
 * Smelts ore on a timer, using its own Inventory. addAll, or adding a log, moves goods out of the
 * player's InventoryScript (found in Start) and schedules grind. Each grind turns two ore into one
 * ingot every burnLength seconds and reschedules itself while some ore type still has at least
 * two. Ore is processed in a fixed order: iron first, then silver, then gold. TakeAll moves the
 * finished ingots back to the player.
 */
using UnityEngine;

public class FurnessScript : MonoBehaviour {

	public int life;
	public GameObject fire;
	public FurnessScript myself;
	public InventoryScript playerScript;
	public GameObject grindstone;
	public FurnessMenuScript furnessMenuScript;
	public InventoryMenuScript inventoryMenuScript;
	private Inventory inventory = new Inventory();
	public float burnLength = 40.0f;
	public SoundBankScript soundBank;
	
	void Start () {
		playerScript = FindObjectOfType (typeof(InventoryScript)) as InventoryScript;
		myself = this;
		soundBank = FindObjectOfType (typeof(SoundBankScript)) as SoundBankScript;
	}

	public void addAll()
	{
		// Nothing moves and nothing is scheduled unless the player holds ore of at least one type.
		if (playerScript.inventory.ironOre > 0 || playerScript.inventory.silverOre > 0 || playerScript.inventory.goldOre > 0)
		{
			inventory.ironOre +=  playerScript.inventory.ironOre;
			playerScript.inventory.ironOre = 0;

			inventory.silverOre +=  playerScript.inventory.silverOre;
			playerScript.inventory.silverOre = 0;

			inventory.goldOre +=  playerScript.inventory.goldOre;	
			playerScript.inventory.goldOre = 0;			
			
			// The IsInvoking guard stops a second grind chain from starting while one is pending,
			// which would double the smelting rate.
			if (!IsInvoking("grind"))
				Invoke("grind", burnLength);			
		}
	}
	
	public void setInventory(Inventory inventory)
	{
		// Null gives a fresh empty inventory. Otherwise the object passed in is kept by reference,
		// so later edits by the caller show up here.
		if (inventory == null)
			this.inventory = new Inventory ();
		else
			this.inventory = inventory;
	}
	
	public Inventory getInventory()
	{
		return inventory;
	}

	public void grind()
	{
		// Example: with ironOre 5, one call leaves 3 ore and 1 ingot, the next leaves 1 ore and 2
		// ingots. After that, iron fails the check and the call moves on to silver. When no type
		// has two ore, nothing is rescheduled and the chain ends.
		if (inventory.ironOre > 1)
		{
			soundBank.PlaySoundWithTag ("MetalClank", false);
			inventory.ironOre--;
			inventory.ironOre--;
			inventory.ironIngot++;
			Invoke("grind", burnLength);
		}
		else if (inventory.silverOre > 1)
		{
			soundBank.PlaySoundWithTag ("MetalClank", false);
			inventory.silverOre--;
			inventory.silverOre--;
			inventory.silverIngot++;
			Invoke("grind", burnLength);
		}
		else if (inventory.goldOre > 1)
		{
			soundBank.PlaySoundWithTag ("MetalClank", false);
			inventory.goldOre--;
			inventory.goldOre--;
			inventory.goldIngot++;
			Invoke("grind", burnLength);
		}
	}

	public void restartFire()
	{
		// Schedules grind without checking IsInvoking, so it adds a chain even when one is already
		// pending.
		Invoke("grind", burnLength);			
	}

	public void addItem(string itemType)
	{
		if (itemType == "Log")
		{
			// A missing item returns from the whole method before the other item types are
			// checked.
			if (playerScript.inventory.logs < 1)
				return;	
			playerScript.inventory.logs--;
			inventory.logs++;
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

	
	public void TakeAll()
	{
		// Only ingots come back. Ore, logs and every other count stay in the furnace's inventory.
		playerScript.inventory.ironIngot += inventory.ironIngot;	
		inventory.ironIngot = 0;		
		playerScript.inventory.silverIngot += inventory.silverIngot;	
		inventory.silverIngot = 0;			
		playerScript.inventory.goldIngot += inventory.goldIngot;	
		inventory.goldIngot = 0;		
	}
	void Update () {		
		// Searches for the menu once per frame until one exists.
		if (furnessMenuScript == null)
			furnessMenuScript = FindObjectOfType(typeof(FurnessMenuScript)) as FurnessMenuScript;		
		
		if (furnessMenuScript != null && furnessMenuScript.furness == null)
			return;
	}
}
