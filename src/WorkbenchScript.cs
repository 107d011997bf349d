/*
 * Runs a timed ore-to-ingot process for the workbench, holding its own Inventory and using the
 * player's InventoryScript that Start finds. addAll, or adding a log, moves goods from the player
 * and schedules build. build then consumes two ore for one ingot every burnLength seconds, trying
 * iron, then silver, then gold, and rescheduling itself until no type has two left. restartFire
 * resumes the process only if logs remain. TakeAll hands the results back.
 */
using UnityEngine;

public class WorkbenchScript : MonoBehaviour {

	public int life;
	public GameObject fire;
	public WorkbenchScript myself;
	public InventoryScript playerScript;
	public GameObject grindstone;
	public WorkbenchMenuScript workbenchMenuScript;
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
		// The move happens only if the player has any iron, silver or gold ore. Every ore type is
		// then moved in full.
		if (playerScript.inventory.ironOre > 0 || playerScript.inventory.silverOre > 0 || playerScript.inventory.goldOre > 0)
		{
			inventory.ironOre +=  playerScript.inventory.ironOre;
			playerScript.inventory.ironOre = 0;
			
			inventory.silverOre +=  playerScript.inventory.silverOre;
			playerScript.inventory.silverOre = 0;
			
			inventory.goldOre +=  playerScript.inventory.goldOre;	
			playerScript.inventory.goldOre = 0;			
			
			// Starts a build chain only when none is pending, so the rate stays at one ingot per
			// burnLength.
			if (!IsInvoking("build"))
				Invoke("build", burnLength);			
		}
	}
	
	public void setInventory(Inventory inventory)
	{
		// Null becomes an empty Inventory. A non-null argument is shared with the caller rather
		// than copied.
		if (inventory == null)
			this.inventory = new Inventory ();
		else
			this.inventory = inventory;
	}
	
	public Inventory getInventory()
	{
		// Returns the live Inventory, so menu scripts can read or change the bench's counts in
		// place.
		return inventory;
	}
	
	public void build()
	{
		// Example: ironOre 2 and silverOre 4 give an iron ingot first, then two silver ingots on
		// the next two calls, each burnLength seconds apart.
		if (inventory.ironOre > 1)
		{
			soundBank.PlaySoundWithTag ("Build", false);
			inventory.ironOre--;
			inventory.ironOre--;
			inventory.ironIngot++;
			Invoke("build", burnLength);
		}
		else if (inventory.silverOre > 1)
		{
			soundBank.PlaySoundWithTag ("Build", false);
			inventory.silverOre--;
			inventory.silverOre--;
			inventory.silverIngot++;
			Invoke("build", burnLength);
		}
		else if (inventory.goldOre > 1)
		{
			soundBank.PlaySoundWithTag ("Build", false);
			inventory.goldOre--;
			inventory.goldOre--;
			inventory.goldIngot++;
			Invoke("build", burnLength);
		}
	}
	
	public void restartFire()
	{
		// With logs present, the fire shows and build is scheduled without an IsInvoking check.
		// With none, the fire is simply switched off.
		if (inventory.logs > 0)
		{
			fire.SetActive(true);
			Invoke("build", burnLength);	
		}
		else
		{
			fire.SetActive(false);
		}
		
	}
	
	public void addItem(string itemType)
	{
		if (itemType == "Log")
		{
			// A missing item returns at once, so a single call moves at most one item.
			if (playerScript.inventory.logs < 1)
				return;	
			playerScript.inventory.logs--;
			inventory.logs++;
			// The fire turns on with the first log, and build starts if it is not already pending.
			fire.SetActive(true);
			if (!IsInvoking("build"))
				Invoke("build", burnLength);			
			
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
	/// This returns cooking outputs and unused bottles and raw meat. Ingots go back too; ore stays
	/// on the bench.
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
		// Keeps searching for the workbench menu each frame until one exists.
		if (workbenchMenuScript == null)
			workbenchMenuScript = FindObjectOfType(typeof(WorkbenchMenuScript)) as WorkbenchMenuScript;		
		
		if (workbenchMenuScript != null && workbenchMenuScript.workbench == null)
			return;
	}
}
