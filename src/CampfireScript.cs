using UnityEngine;

// A campfire keeps its own Inventory. Each log burns for burnLength into charcoal, cooking one raw
// meat and boiling one bottle of dirty water as it goes; the fire goes out with the last log.
public class CampfireScript : MonoBehaviour {

	public int life;
	public GameObject fire;
	public InventoryScript playerScript;
	public SoundBankScript soundBank;
	public float burnLength = 40.0f;
	private Inventory inventory = new Inventory();

	void Start () {
		playerScript = FindObjectOfType (typeof(InventoryScript)) as InventoryScript;
		soundBank = FindObjectOfType (typeof(SoundBankScript)) as SoundBankScript;
	}

	public void setInventory(Inventory inventory)
	{
		if (inventory == null)
			this.inventory = new Inventory ();
		else
			this.inventory = inventory;
	}

	public Inventory getInventory()
	{
		return inventory;
	}

	// Moves one log, raw meat or dirty water from the player into the fire.
	public void addItem(string itemType)
	{
		if (itemType == "Log")
			addLog ();

		if (itemType == "RawMeat" && playerScript.inventory.rawMeat > 0)
		{
			playerScript.inventory.rawMeat--;
			inventory.rawMeat++;
			queueBurn ();
		}

		if (itemType == "Bottle" && playerScript.inventory.bottles > 0)
		{
			playerScript.inventory.bottles--;
			inventory.bottles++;
			queueBurn ();
		}
	}

	// A log lights the fire.
	public void addLog()
	{
		if (playerScript.inventory.logs < 1)
			return;

		playerScript.inventory.logs--;
		inventory.logs++;
		fire.SetActive(true);
		queueBurn ();
	}

	// One burn is pending at most, however often things are added.
	private void queueBurn()
	{
		if (!IsInvoking("burn"))
			Invoke("burn", burnLength);
	}

	public void burn()
	{
		if (inventory.logs > 0)
		{
			inventory.logs--;
			inventory.charcoal++;
			if (inventory.rawMeat > 0)
			{
				soundBank.PlaySoundWithTag ("Cook", false);
				inventory.rawMeat--;
				inventory.cookedMeat++;
			}
			if (inventory.bottles > 0)
			{
				soundBank.PlaySoundWithTag ("Boil", false);
				inventory.bottles--;
				inventory.cleanWater++;
			}
		}

		// Burns on while a log is left; the fire goes out with the last one.
		if (inventory.logs > 0)
			Invoke("burn", burnLength);
		else
			fire.SetActive(false);
	}

	// After a load: the fire burns on only while it holds a log.
	public void restartFire()
	{
		if (inventory.logs > 0)
		{
			fire.SetActive(true);
			Invoke("burn", burnLength);
		}
		else
		{
			fire.SetActive(false);
		}
	}

	// Cooked food, charcoal and what is left to cook go back to the player. Logs stay.
	public void TakeAll()
	{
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
}
