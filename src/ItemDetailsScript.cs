/*
 * Runs an item-details panel that shows one inventory item and performs its action. show maps an
 * item-type string to a title, a held count, a description, a button label and an optional
 * have/need recipe text, then hands them to setView, which fills the UI fields and decides whether
 * the action button is visible. UseItemButton branches on the label setView left on the button:
 * Use, Equip, Eat and Drink go to the inventory's useItem, Craft checks and subtracts materials
 * for a fixed set of recipes, and any other label goes to the crafting component. The panel shares
 * its current itemType, last image, backTo name and last click time across these calls, so show
 * must run before the button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ItemDetailsScript : MonoBehaviour {

	/// <summary>
	/// UI targets that setView writes. itemDetailsCount also serves as the store UseItemButton
	/// reads back and decrements after a successful use, so its text must stay a plain integer
	/// whenever the label is Use, Eat or Drink.
	/// </summary>
	public Text itemDetailsTitle;
	public Text itemDetailsCount;
	public Image itemDetailsImage;
	public Text itemDetailsText;
	public Text itemDetailsButtonText;
	public Text itemDetailsRequiresText;

	/// <summary>
	/// Component whose inner inventory object holds every integer counter read and changed here.
	/// show looks it up with FindObjectOfType when the Inspector leaves it empty.
	/// </summary>
	public InventoryScript inventory;
	/// <summary>
	/// Receives craftItem for any button label that UseItemButton does not handle itself. It is
	/// looked up the same lazy way as inventory.
	/// </summary>
	public CraftingScript crafting;
	/// <summary>
	/// Purchase panel that UseItemButton shows in place of this one when the free version blocks an
	/// item.
	/// </summary>
	public GameObject purchase;
	/// <summary>
	/// The action button's GameObject. Its active state controls whether the button is visible, and
	/// its Button component's interactable flag controls whether a press is accepted. The two are
	/// toggled separately.
	/// </summary>
	public GameObject button;

	/// <summary>
	/// Panel name that back() returns to. Only "Inventory" and "Workbench" open a menu. Any other
	/// value just hides this panel.
	/// </summary>
	private string backTo 		= "Inventory";
	/// <summary>
	/// Key for the item on display. show sets it, setView sets it again, and UseItemButton reads it
	/// to pick the recipe branch, so it must match show's exact spelling, e.g. "WorkBench".
	/// </summary>
	private string itemType;
	private bool craft;
	/// <summary>
	/// Notification panel. Its NotificationScript receives the result text of every craft attempt
	/// before the panel is activated.
	/// </summary>
	public GameObject notification;

	/// <summary>
	/// Cached reference to this panel's GameObject. It is assigned on the first call to show, and
	/// UseItemButton hides the panel through it.
	/// </summary>
	GameObject myself;
	/// <summary>
	/// Image from the most recent show. Craft branches pass it back into show to refresh the view
	/// with the same sprite.
	/// </summary>
	Image lastImage;

	/// <summary>
	/// Time of the last accepted press. As a default DateTime it starts at the minimum value, so
	/// the first press always clears the one-second check.
	/// </summary>
	private System.DateTime lastClick;

    /// <summary>
    /// Found in Start. Its soundbank plays the "Craft" tag after every successful craft.
    /// </summary>
    public PlayerScript playerScript;
    /// <summary>
    /// Found in Start. back() calls it to reopen the inventory or workbench view.
    /// </summary>
    MainMenuScript menu;

	/// <summary>
	/// Each time the panel becomes active, the button is made interactable again. This clears a
	/// DisableButton left over from a press whose panel was hidden before its delayed re-enable
	/// ran.
	/// </summary>
	void OnEnable() {

		EnableButton ();

	}

	/// <summary>
	/// Hides this panel first and then asks the menu to show the target view. With backTo
	/// "Workbench" the player lands back at the workbench after viewing bullets or the gun.
	/// </summary>
	public void back () {

		gameObject.SetActive (false);
		if (backTo == "Inventory") {
			menu.showInventory();
		}		
		if (backTo == "Workbench") {
			menu.showWorkbench ();
		}



	}

	/// <summary>
	/// Entry point for opening the panel. buttonText is only honoured by the Bullets and Gun
	/// branches; the others choose their own label. backTo is stored for back(), and image supplies
	/// the sprite. Recipe lines are built as "held/needed x Material", so 1 iron ingot shows as
	/// "1/2 x Iron Ingot".
	/// </summary>
	public void show (string itemType, Image image, bool forceShowButton = false, string backTo = "Inventory", string buttonText = "") {

		// Stored first so that back() returns to the caller's view even if a later branch throws.
		this.backTo = backTo;

		// Every refresh makes the button clickable again. This is how a craft's own call to show
		// restores the button after UseItemButton disabled it.
		EnableButton ();

		// Cached here rather than in Start so that UseItemButton can hide the panel after any
		// earlier show.
		if (myself == null) {
			myself = gameObject;
		}
			
		// These fallback lookups let the panel work when the references were not wired in the
		// Inspector.
		if (inventory == null) {
			inventory = FindObjectOfType<InventoryScript> ();
		}

		if (crafting == null) {
			crafting = FindObjectOfType<CraftingScript>();
		}


		// Kept before branching so that UseItemButton knows the item even if no branch matches.
		// setView assigns the same value again.
		this.itemType = itemType;
		// Remembered so that a craft can call show again without the original caller.
		lastImage = image;

		// An exact, case-sensitive string chain. A key that matches no branch only logs an error:
		// setView never runs, so the panel's text and visibility stay as they were.
		if (itemType == "Apple") {
			// Consumables pass their counter as the count and a verb label. setView then hides the
			// button when the count is below 1. With apples at 0 the count reads "0" and no Eat
			// button appears.
			setView (itemType, inventory.inventory.apples.ToString (), "A fresh apple.\n\nOne of your 5 a day, so I've been told!", "Eat", image, itemType, "Inventory");
		} else if (itemType == "Berries") {
			setView (itemType, inventory.inventory.berries.ToString (), "Fresh berries.\n\nHand picked by yours truely!", "Eat", image, itemType, "Inventory");
		} else if (itemType == "Bullets") {
			// The label comes from the caller, and the view returns to the caller's backTo. The
			// Bullets craft branch re-opens this with "Craft" and "Workbench", so the button keeps
			// crafting and back() goes to the workbench.
			setView (itemType, inventory.inventory.bullets.ToString (), "Bullets.\n\nAmmo for pistols and machine guns.\nCan only be crafted at a workbench.", buttonText, image, itemType, backTo, inventory.inventory.ironIngot + "/2 x Iron Ingot");
		} else if (itemType == "EmptyBottle") {
			// An empty label makes setView hide the button, so materials like this one are
			// display-only.
			setView (itemType, inventory.inventory.emptybottles.ToString (), "An empty glass bottle.\n\nFill this up full of water in the sea, then purify at a campfire!", string.Empty, image, itemType, "Inventory");
		} else if (itemType == "DirtyWater") {
			setView (itemType, inventory.inventory.bottles.ToString (), "A bottle of dirty water.\n\nI wouldn't recommend drinking this...", "Drink", image, itemType, "Inventory");
		} else if (itemType == "Sulphur") {
			setView (itemType, inventory.inventory.sulphur.ToString (), "Some sulphur.\n\nUse this to craft new items.", string.Empty, image, itemType, "Inventory");
		} else if (itemType == "IronIngot") {
			setView (itemType, inventory.inventory.ironIngot.ToString (), "An iron ingot.\n\nUse this to craft new items at a workbench.", string.Empty, image, itemType, "Inventory");
		} else if (itemType == "SilverIngot") {
			setView (itemType, inventory.inventory.silverIngot.ToString (), "A silver ingot.\n\nUse this to craft new items at a workbench.", string.Empty, image, itemType, "Inventory");
		} else if (itemType == "GoldIngot") {
			setView (itemType, inventory.inventory.goldIngot.ToString (), "A gold ingot.\n\nUse this to craft new items at a workbench.", string.Empty, image, itemType, "Inventory");
		} else if (itemType == "RawMeat") {
			// The title carries a space for display, while itemType keeps the key without one.
			// UseItemButton and availableInFreeVersion compare the key.
			setView ("Raw Meat", inventory.inventory.rawMeat.ToString (), "Some raw meat.\n\nYou should probably cook this first...", "Eat", image, itemType, "Inventory");
		} else if (itemType == "CleanWater") {
			setView ("Clean Water", inventory.inventory.cleanWater.ToString (), "A bottle of clean water.\n\nYou'd prefer a nice bourbon, but this will do.", "Drink", image, itemType, "Inventory");
		} else if (itemType == "CookedMeat") {
			setView ("Cooked Meat", inventory.inventory.cookedMeat.ToString (), "I guess you're not such a bad cook after all!", "Eat", image, itemType, "Inventory");
		} else if (itemType == "Logs") {
			setView (itemType, inventory.inventory.logs.ToString (), "A log from a tree you chopped down.\n\nUse this to craft new items to help you survive.", string.Empty, image, itemType, "Inventory");
		} else if (itemType == "Cloth") {
			// Cloth always offers Craft from 2 hide, whatever label the caller passed.
			buttonText = "Craft";
			setView (itemType, inventory.inventory.cloth.ToString (), "Some cloth.\n\nUse this to craft new items.", buttonText, image, itemType, "Inventory", inventory.inventory.hide + "/2 x Hide");
		} else if (itemType == "Rocks") {
			setView (itemType, inventory.inventory.rocks.ToString (), "A rock.\n\nUse this to craft new items to help you survive.", string.Empty, image, itemType, "Inventory");
		} else if (itemType == "Banana") {
			setView (itemType, inventory.inventory.bananas.ToString (), "A fresh banana.\n\nYour favourite! Yum yum.", "Eat", image, itemType, "Inventory");
		} else if (itemType == "Mushroom") {
			setView (itemType, inventory.inventory.mushrooms.ToString (), "A fresh mushroom.\n\nIt doesn't LOOK poisonous... Only one way to find out!", "Eat", image, itemType, "Inventory");
		} else if (itemType == "Fish") {
			setView (itemType, inventory.inventory.fish.ToString (), "A raw fish.\n\nSushi has never really been your thing, but I guess it's better than starving!", "Eat", image, itemType, "Inventory");
		} else if (itemType == "Crab") {
			setView (itemType, inventory.inventory.crabs.ToString (), "A raw crab.\n\nYou tasty little bastard.", "Eat", image, itemType, "Inventory");
		} else if (itemType == "Rope") {
			setView (itemType, inventory.inventory.rope.ToString (), "Some rope.\n\nUse this to craft new items to help you survive.", string.Empty, image, itemType, "Inventory");
		} else if (itemType == "IronOre") {
			setView (itemType, inventory.inventory.ironOre.ToString (), "Some iron ore.\n\nUse this to craft new items to help you survive.", string.Empty, image, itemType, "Inventory");
		} else if (itemType == "SilverOre") {
			setView (itemType, inventory.inventory.silverOre.ToString (), "Some silver ore.\n\nUse this to craft new items to help you survive.", string.Empty, image, itemType, "Inventory");
		} else if (itemType == "GoldOre") {
			setView (itemType, inventory.inventory.goldOre.ToString (), "Some gold ore.\n\nUse this to craft new items to help you survive.", string.Empty, image, itemType, "Inventory");
		} else if (itemType == "Charcoal") {
			setView (itemType, inventory.inventory.charcoal.ToString (), "Some charcoal.\n\nUse this to craft new items to help you survive.", string.Empty, image, itemType, "Inventory");
		} else if (itemType == "Clay") {
			setView (itemType, inventory.inventory.clay.ToString (), "Some clay.\n\nUse this to craft new items to help you survive.", string.Empty, image, itemType, "Inventory");
		} else if (itemType == "CookingPot") {
			// With both the count and the label empty, setView skips parsing the count and hides
			// the button.
			setView (itemType, string.Empty, "A cooking pot.\n\nUse this with a campfire to cook something tasty!", string.Empty, image, itemType, "Inventory");
		} else if (itemType == "Hide") {
			setView (itemType, inventory.inventory.hide.ToString (), "An animal hide.\n\nUse this to craft new items.", string.Empty, image, itemType, "Inventory");
		} else if (itemType == "Cotton") {
				setView (itemType, inventory.inventory.cotton.ToString (), "Some cotton.\n\nUse this to craft new items.", string.Empty, image, itemType, "Inventory");
		} else if (itemType == "Thread") {
			// Thread always offers Craft, turning 5 cotton into 1 thread.
			buttonText = "Craft";
			setView (itemType, inventory.inventory.thread.ToString (), "Some cotton thread.\n\nUse this to craft new items.", buttonText, image, itemType, "Inventory", inventory.inventory.cotton + "/5 x Cotton");
		} else if (itemType == "WaterPouch") {
			// Placeable items choose their label from the held count. With 0 the label is Craft
			// and the recipe is listed. With 1 or more it is Use, and setView shows the button
			// because the count parses as at least 1.
			if (inventory.inventory.waterpouch < 1) {
				buttonText = "Craft";
			} else {
				buttonText = "Use";
			}

			// The recipe text lists what UseItemButton's WaterPouch branch charges.
			setView (itemType, inventory.inventory.waterpouch.ToString (), "A water pouch.\n\nFill this full of water and stay hydrated!", buttonText, image, itemType, "Inventory", 
				inventory.inventory.cloth + "/2 x Cloth\n" +
				inventory.inventory.thread + "/5 x Thread\n" +
				inventory.inventory.hide + "/2 x Hide");
			
		} else if (itemType == "Campfire") {
			// Craft when none is held, otherwise Use. The recipe is 4 logs and 4 rocks, matching
			// the Campfire craft branch.
			if (inventory.inventory.campfire < 1) {
				buttonText = "Craft";
			} else {
				buttonText = "Use";
			}

			setView (itemType, inventory.inventory.campfire.ToString (), "A campfire.\n\nPlace this to cook food and boil water.", buttonText, image, itemType, "Inventory", 
				inventory.inventory.logs + "/4 x Logs\n" +
				inventory.inventory.rocks + "/4 x Rocks");

		} else if (itemType == "Mattress") {
			// Mattress recipe lines list 2 cloth and 2 thread, the amounts the Mattress craft
			// branch checks and removes.
			if (inventory.inventory.mattress < 1) {
				buttonText = "Craft";
			} else {
				buttonText = "Use";
			}

			setView (itemType, inventory.inventory.mattress.ToString (), "A temporary mattress.\n\nPlace this somewhere safe and use it to save your game.\nNote: This item can only be used once!", buttonText, image, itemType, "Inventory", 
				inventory.inventory.cloth + "/2 x Cloth\n" +
				inventory.inventory.thread + "/2 x Thread");

		} else if (itemType == "BrickWall") {

			// Same Craft-or-Use choice. Brick pieces all list 5 rocks and 2 clay.
			if (inventory.inventory.brickwall < 1) {
				buttonText = "Craft";
			} else {
				buttonText = "Use";
			}

			// Shown as "have/need" lines, for example 3 rocks held gives "3/5 x Rocks".
			setView (itemType, inventory.inventory.brickwall.ToString (), "A brick wall.\n\nThis must be placed on a brick foundation.", buttonText, image, itemType, "Inventory", 
				inventory.inventory.rocks + "/5 x Rocks\n" +
				inventory.inventory.clay + "/2 x Clay");

		} else if (itemType == "BrickFoundation") {
			// Foundation uses the same brick recipe as the wall, door frame and roof.
			if (inventory.inventory.brickfoundation < 1) {
				buttonText = "Craft";
			} else {
				buttonText = "Use";
			}

			setView (itemType, inventory.inventory.brickfoundation.ToString (), "A brick foundation.\n\nPlace this to build brick structures.", buttonText, image, itemType, "Inventory", 
				inventory.inventory.rocks + "/5 x Rocks\n" +
				inventory.inventory.clay + "/2 x Clay");

		} else if (itemType == "BrickDoorFrame") {
			if (inventory.inventory.brickdoorframe < 1) {
				buttonText = "Craft";
			} else {
                buttonText = "Use";
            }

            setView(itemType, inventory.inventory.brickdoorframe.ToString(), "A brick door frame.\n\nPlace this on a brick foundation to build brick structures.", buttonText, image, itemType, "Inventory",
                inventory.inventory.rocks + "/5 x Rocks\n" +
                inventory.inventory.clay + "/2 x Clay");

		} else if (itemType == "WoodFoundation") {
			// Wooden pieces need only logs, so a single requirement line is passed.
			if (inventory.inventory.woodfoundation < 1) {
				buttonText = "Craft";
			} else {
				buttonText = "Use";
            }
			setView (itemType, inventory.inventory.woodfoundation.ToString (), "A wooden foundation.\n\nPlace this on the ground to build wooden structures.", buttonText, image, itemType, "Inventory", inventory.inventory.logs + "/3 x Logs");

		} else if (itemType == "WoodWall") {
			if (inventory.inventory.woodwall < 1) {
				buttonText = "Craft";
			} else {
				buttonText = "Use";
			}
			setView (itemType, inventory.inventory.woodwall.ToString (), "A wooden wall.\n\nPlace this on a wooden foundation to build wooden structures.", buttonText, image, itemType, "Inventory", inventory.inventory.logs + "/3 x Logs");

		} else if (itemType == "WoodDoorFrame") {
			if (inventory.inventory.wooddoorframe < 1) {
				buttonText = "Craft";
			} else {
				buttonText = "Use";
			}
			setView (itemType, inventory.inventory.wooddoorframe.ToString (), "A wooden door frame.\n\nPlace this on a wooden foundation to build wooden structures.", buttonText, image, itemType, "Inventory", inventory.inventory.logs + "/3 x Logs");

		} else if (itemType == "WoodRoof") {
            if (inventory.inventory.woodroof < 1) {
                buttonText = "Craft";
            } else {
                buttonText = "Use";
            }
            setView(itemType, inventory.inventory.woodroof.ToString(), "A wooden roof.\n\nPlace this on a wooden foundation to build wooden structures.", buttonText, image, itemType, "Inventory", inventory.inventory.logs + "/3 x Logs");

		} else if (itemType == "BrickRoof") {
            if (inventory.inventory.brickroof < 1) {
                buttonText = "Craft";
            } else {
                buttonText = "Use";
            }
            setView(itemType, inventory.inventory.brickroof.ToString(), "A brick roof.\n\nPlace this on a brick foundation to build brick structures.", buttonText, image, itemType, "Inventory",
                inventory.inventory.rocks + "/5 x Rocks\n" +
                inventory.inventory.clay + "/2 x Clay");
        } else if (itemType == "Grindstone") {
			// Same 4 logs and 4 rocks recipe as the campfire, checked in the Grindstone craft
			// branch.
			if (inventory.inventory.grindstone < 1) {
				buttonText = "Craft";
			} else {
				buttonText = "Use";
			}

			setView (itemType, inventory.inventory.grindstone.ToString (), "A grindstone.\n\nPlace this to craftitems from metal ore.", buttonText, image, itemType, "Inventory", 
				inventory.inventory.logs + "/4 x Logs\n" +
				inventory.inventory.rocks + "/4 x Rocks");

		} else if (itemType == "WorkBench") {
			// The key is "WorkBench" with a capital B. The craft branch matches that spelling.
			if (inventory.inventory.workbench < 1) {
				buttonText = "Craft";
			} else {
				buttonText = "Use";
			}

			setView (itemType, inventory.inventory.workbench.ToString (), "A workbench.\n\nUse your workbench to craft more advanced items.", buttonText, image, itemType, "Inventory", 
				inventory.inventory.logs + "/6 x Logs\n" +
				inventory.inventory.ironIngot + "/2 x Iron Ingots");


		} else if (itemType == "Furnace") {
			// The held count comes from the counter named furness. The recipe adds 10 charcoal to
			// the logs and rocks.
			if (inventory.inventory.furness < 1) {
				buttonText = "Craft";
			} else {
				buttonText = "Use";
			}
			setView (itemType, inventory.inventory.furness.ToString (), "A furness.\n\nUse this to refine your metal ores into ingots.", buttonText, image, itemType, "Inventory", 
				inventory.inventory.logs + "/4 x Logs\n" +
				inventory.inventory.rocks + "/4 x Rocks\n" +
				inventory.inventory.charcoal + "/10 x Charcoal");


		} else if (itemType == "Tent") {
			// The tent lists four materials: cloth, rocks, thread and logs. The Tent craft branch
			// checks them in its own nested order.
			if (inventory.inventory.tent < 1) {
				buttonText = "Craft";
			} else {
				buttonText = "Use";
			}
			setView (itemType, inventory.inventory.tent.ToString (), "A basic tent.\n\nPlace this and use the tent to save your game.", buttonText, image, itemType, "Inventory", 
				inventory.inventory.cloth + "/2 x Cloth\n" +
				inventory.inventory.rocks + "/4 x Rocks\n" +
				inventory.inventory.thread + "/6 x Thread\n" +
				inventory.inventory.logs + "/4 x Logs");


		} else if (itemType == "PickAxe") {
			// Tools pass an empty count, and setView's Equip branch clears the count field anyway.
			// Once one is held, the label switches from Craft to Equip.
			if (inventory.inventory.pickaxe < 1) {
				buttonText = "Craft";
			} else {
				buttonText = "Equip";
			}
			setView (itemType, string.Empty, "A pickaxe.\n\nTime to break a sweat!", buttonText, image, itemType, "Inventory", 
				inventory.inventory.logs + "/2 x Logs\n" +
				inventory.inventory.rocks + "/3 x Rocks");

		} else if (itemType == "Torch") {
			// Torch lists only 2 logs. The label becomes Equip once one is held.
			if (inventory.inventory.torch < 1) {
				buttonText = "Craft";
			} else {
				buttonText = "Equip";
			}
			setView (itemType, string.Empty, "A torch.\n\nLet's shed some light on this whole situation, shall we?", buttonText, image, itemType, "Inventory", inventory.inventory.logs + "/2 x Logs");

		} else if (itemType == "Axe") {
			if (inventory.inventory.axe < 1) {
				buttonText = "Craft";
			} else {
				buttonText = "Equip";
			}
			setView (itemType, string.Empty, "An axe.\n\nMaybe I should've packed more than just an axe...", "Equip", image, itemType, "Inventory");

		} else if (itemType == "Bandage") {
			// Bandages are stackable, so the count is shown. Each one costs 2 cloth.
			if (inventory.inventory.bandages < 1) {
				buttonText = "Craft";
			} else {
				buttonText = "Use";
			}

			setView (itemType, inventory.inventory.bandages.ToString (), "A make-shift bandage.\n\nUse this to recover some health.", buttonText, image, itemType, "Inventory", inventory.inventory.cloth + "/2 x Cloth");

		} else if (itemType == "Gun") {
			// The label is only overridden when a gun is held. Otherwise the caller's buttonText
			// stands, so a caller passing "Craft" gets the recipe and a caller passing "" gets a
			// hidden button.
			if (inventory.inventory.gun > 0) {
				buttonText = "Equip";
			}
			setView (itemType, string.Empty, "A gun.\n\nCareful where you point that thing!\nCan only be crafted at a workbench.", buttonText, image, itemType, backTo, inventory.inventory.ironIngot + "/5 x Iron Ingots \n" +
				inventory.inventory.logs + "/2 x Logs\n" +
				inventory.inventory.silverIngot + "/2 x Silver Ingots");

		} else {
			// An unknown key reaches only this log. The panel is not activated by this call.
			Debug.LogError ("ItemDetails cant find " + itemType);
		}

	}

	/// <summary>
	/// Leaves the button visible but ignores presses, so one action cannot run twice while its
	/// result is pending.
	/// </summary>
	public void DisableButton() {
		button.GetComponent<Button> ().interactable = false;
	}

	/// <summary>
	/// Restores presses. It is called from OnEnable and show, and is scheduled by name through
	/// Invoke, so renaming it breaks those delayed calls.
	/// </summary>
	public void EnableButton() {
		button.GetComponent<Button> ().interactable = true;
	}

	/// <summary>
	/// Exact, case-sensitive match of the key against a fixed list. Any string not in the list
	/// returns false. UseItemButton consults this only when Global.isFullVersion is false.
	/// </summary>
	public bool availableInFreeVersion(string itemType) {
		if (itemType == "Mattress" ||
			itemType == "Thread" ||
			itemType == "Bullets" ||
			itemType == "Workbench" ||
			itemType == "Furnace" ||
			itemType == "Grindstone" ||
			itemType == "Apple" ||
			itemType == "Berries" ||
			itemType == "EmptyBottle" ||
			itemType == "Bottle" ||
			itemType == "Sulphur" ||
			itemType == "RawMeat" ||
			itemType == "CleanWater" ||
			itemType == "CookedMeat" ||
			itemType == "Log" ||
			itemType == "Cloth" ||
			itemType == "Rock" ||
			itemType == "Banana" ||
			itemType == "Mushroom" ||
			itemType == "Fish" ||
			itemType == "Crab" ||
			itemType == "Rope" ||
			itemType == "IronOre" ||
			itemType == "SilverOre" ||
			itemType == "GoldOre" ||
			itemType == "Charcoal" ||
			itemType == "CookingPot" ||
			itemType == "Hide" ||
			itemType == "Bandage" ||
			itemType == "Cotton" ||
			itemType == "Campfire" ||
			itemType == "Tent" ||
			itemType == "PickAxe" ||
			itemType == "Torch" ||
			itemType == "Axe" ||
			itemType == "Gun") {
			return true;
		}

		return false;
	}

	/// <summary>
	/// Handles a press of the action button. The press is debounced, gated by the free version, and
	/// then dispatched on the button's current label text. Each branch changes inventory counters
	/// directly or through useItem, then updates or hides this panel.
	/// </summary>
	public void UseItemButton() {

		// Debounce: a press less than one second after the last accepted one is dropped. If
		// presses come at 0.0 s, 0.6 s and 1.1 s, the second is ignored and the third passes,
		// because it is measured from 0.0 s.
		System.DateTime currentTime = System.DateTime.Now;
		TimeSpan difference = currentTime.Subtract (lastClick);

		if (difference.TotalSeconds < 1) {
			return;
		}

		// Only accepted presses reset the timer, so rapid repeated taps cannot keep pushing the
		// window forward.
		lastClick = System.DateTime.Now;

		// The free-version gate runs before the button is disabled or anything is spent. A blocked
		// item swaps this panel for the purchase panel, passing "ItemDetails" as the panel name.
		if (Global.isFullVersion == false && !availableInFreeVersion (itemType)) {
			PurchaseScript ps = purchase.GetComponent (typeof(PurchaseScript)) as PurchaseScript;
			ps.show ("Not Available In Demo", "You are currently playing the demo version of Survival Island.\n\nFor more content, check out the full version which is now available on the Android App Store!", "ItemDetails");
			purchase.SetActive (true);
			myself.SetActive (false);
			return;
		}

		// Looked up once here and shared by every craft branch's success and failure messages.
		NotificationScript ns = notification.GetComponent (typeof(NotificationScript)) as NotificationScript;

		// Disabled before any action. Use, Equip, Eat and Drink re-enable it after 2 seconds. A
		// craft re-enables it through show, or through OnEnable when the panel is next activated.
		DisableButton ();


		// Use and Equip both call useItem; the shown count only drops for Use when it returns true.
		if (itemDetailsButtonText.text == "Use") {

			if (inventory.useItem (itemType)) {
				// Parses the visible count text, which setView fills for Use.
				int count = int.Parse (itemDetailsCount.text) - 1;
				itemDetailsCount.text = count.ToString ();
			}

			// The button is re-enabled whether or not useItem reported success.
			Invoke ("EnableButton", 2f);


		} else if (itemDetailsButtonText.text == "Equip") {

			// Equipping spends nothing, and setView leaves the count empty for Equip.
			inventory.useItem (itemType);

			Invoke ("EnableButton", 2f);


		} else if (itemDetailsButtonText.text == "Eat") {

			// Eating lowers the shown count. When the count reaches 0, for example from "1", the
			// button is hidden so no further Eat is possible until show runs again.
			if (inventory.useItem (itemType)) {

				int count = int.Parse (itemDetailsCount.text) - 1;
				itemDetailsCount.text = count.ToString ();

				if (count < 1) {
					button.SetActive (false);
				}
			}
			Invoke ("EnableButton", 2f);

		} else if (itemDetailsButtonText.text == "Drink") {

			// Same as Eat: the displayed count drops by one, and the button is hidden once the
			// count is below 1.
			if (inventory.useItem (itemType)) {

				int count = int.Parse (itemDetailsCount.text) - 1;
				itemDetailsCount.text = count.ToString ();

				if (count < 1) {
					button.SetActive (false);
				}
			}
			Invoke ("EnableButton", 2f);

		} else if (itemDetailsButtonText.text == "Craft") {

			// The craft branches are independent if blocks rather than an else-if chain. Only the
			// one matching itemType does anything. On success each removes the materials, plays
			// the craft sound, adds the item, shows a notification, calls show to refresh and then
			// hides the panel.
			if (itemType == "Torch") {

				// Torch, water pouch, pickaxe and gun can only be held once. A second craft
				// attempt just shows a reminder.
				if (inventory.inventory.torch > 0) {
					ns.setNotification ("You already own a torch!", "Open your inventory to use it.", "ItemDetails");
					notification.SetActive (true);
					myself.SetActive (false);
				} else {

					// Two logs are removed by two decrements, so 5 logs leaves 3 logs and 1 torch.
					if (inventory.inventory.logs >= 2) {

						inventory.inventory.logs--;
						inventory.inventory.logs--;

						inventory.inventory.torch++;
						ns.setNotification ("Crafting Successful!", "A torch has now been added to your inventory.", "ItemDetails");
						notification.SetActive (true);

						playerScript.soundbank.PlaySoundWithTag("Craft");

						if (inventory.inventory.logs < 2) {
							button.SetActive (false);
						}

						// show reactivates the panel through setView. The SetActive(false) that
						// follows must come after it, or the refreshed panel would stay on top of
						// the notification.
						show (itemType, lastImage, false);

						Invoke ("EnableButton", 2f);

						myself.SetActive (false);

					} else {

						// The failure text includes the current log count, e.g. "You currently
						// only have 1".
						ns.setNotification ("Not enough materials!", "You require 2 logs in order to craft this item.\nYou currently only have " + inventory.inventory.logs, "ItemDetails");
						myself.SetActive (false);
						notification.SetActive (true);
					}

				}

			}

			// Five cotton become one thread. For example, 12 cotton leaves 7 cotton and 1 more
			// thread.
			if (itemType == "Thread") {

				if (inventory.inventory.cotton >= 5) {

					inventory.inventory.cotton = inventory.inventory.cotton - 5;

					playerScript.soundbank.PlaySoundWithTag("Craft");

					inventory.inventory.thread++;

					ns.setNotification ("Crafting Successful!", "Some thread has now been added to your inventory.", "ItemDetails");
					notification.SetActive (true);

					// With fewer than 5 cotton left, a second craft is not possible.
					if (inventory.inventory.cotton < 5) {
						button.SetActive (false);
					}

					show (itemType, lastImage, false);

					Invoke ("EnableButton", 2f);
					myself.SetActive (false);



				} else {

					ns.setNotification ("Not enough materials!", "You require 5 cotton in order to craft this item.\nYou currently only have " + inventory.inventory.cotton, "ItemDetails");
					myself.SetActive (false);
					notification.SetActive (true);
				}



			}


			// Two hide become one cloth.
			if (itemType == "Cloth") {

				if (inventory.inventory.hide >= 2) {
					inventory.inventory.hide--;
					inventory.inventory.hide--;

					playerScript.soundbank.PlaySoundWithTag("Craft");

					inventory.inventory.cloth++;

					ns.setNotification ("Crafting Successful!", "Some cloth has now been added to your inventory.", "ItemDetails");
					notification.SetActive (true);

					if (inventory.inventory.hide < 2) {
						button.SetActive (false);
					}

					show (itemType, lastImage, false);

					Invoke ("EnableButton", 2f);
					myself.SetActive (false);

				} else {
					ns.setNotification ("Not enough materials!", "You require 2 hide in order to craft this item.\nYou currently only have " + inventory.inventory.hide + " Hide.", "ItemDetails");
					myself.SetActive (false);
					notification.SetActive (true);
				}


			}


			if (itemType == "WaterPouch") {

				// The checks below are 2 cloth, 5 thread and 2 hide, as listed in show.
				if (inventory.inventory.waterpouch > 0) {
					ns.setNotification ("You already own a water puch!", "Open your inventory to use it.", "ItemDetails");
					notification.SetActive (true);
					myself.SetActive (false);
				} else {

					// The three nested checks each fall through to the same message. Nothing is
					// subtracted unless all three pass, so a partial shortfall costs no materials.
					if (inventory.inventory.cloth >= 2) {

						if (inventory.inventory.thread >= 5) {
							
							if (inventory.inventory.hide >= 2) {
								// With 3 cloth, 6 thread and 2 hide, this leaves 1 cloth, 1 thread
								// and 0 hide, and the pouch counter becomes 1.
								inventory.inventory.cloth = inventory.inventory.cloth - 2;
								inventory.inventory.thread = inventory.inventory.thread - 5;
								inventory.inventory.hide = inventory.inventory.hide - 2;

								playerScript.soundbank.PlaySoundWithTag("Craft");

								inventory.inventory.waterpouch++;

								ns.setNotification ("Crafting Successful!", "A water pouch has now been added to your inventory.", "ItemDetails");
								notification.SetActive (true);

								// Because the pouch counter is now at least 1, show switches the
								// label from Craft to Use.
								show (itemType, lastImage, false);

								Invoke ("EnableButton", 2f);
								myself.SetActive (false);

							} else {
								ns.setNotification ("Not enough materials!", "You require 2 cloth & 5 thread & 2 hide in order to craft this item.\nYou currently only have " + inventory.inventory.cloth + " cloth, " + inventory.inventory.thread + " thread and " + inventory.inventory.hide + " hides.", "ItemDetails");
								myself.SetActive (false);
								notification.SetActive (true);
							}

						} else {
							ns.setNotification ("Not enough materials!", "You require 2 cloth & 5 thread & 2 hide in order to craft this item.\nYou currently only have " + inventory.inventory.cloth + " cloth, " + inventory.inventory.thread + " thread and " + inventory.inventory.hide + " hides.", "ItemDetails");
							myself.SetActive (false);
							notification.SetActive (true);
						}


					} else {
						ns.setNotification ("Not enough materials!", "You require 2 cloth & 5 thread & 2 hide in order to craft this item.\nYou currently only have " + inventory.inventory.cloth + " cloth, " + inventory.inventory.thread + " thread and " + inventory.inventory.hide + " hides.", "ItemDetails");
						myself.SetActive (false);
						notification.SetActive (true);
					}

				}

			}



			// The pickaxe is held at most once. It needs 2 logs and 3 rocks, and both are checked
			// before either is touched.
			if (itemType == "PickAxe") {

				if (inventory.inventory.pickaxe > 0) {
					ns.setNotification ("You already own a pickaxe!", "Open your inventory to use it.", "ItemDetails");
					notification.SetActive (true);
					myself.SetActive (false);
				} else {
					if (inventory.inventory.logs >= 2) {

						if (inventory.inventory.rocks >= 3) {
							
							// The costs are applied as single decrements: two for logs and three
							// for rocks.
							inventory.inventory.logs--;
							inventory.inventory.logs--;

							inventory.inventory.rocks--;
							inventory.inventory.rocks--;
							inventory.inventory.rocks--;

							playerScript.soundbank.PlaySoundWithTag("Craft");

							inventory.inventory.pickaxe++;

							ns.setNotification ("Crafting Successful!", "A pickaxe has now been added to your inventory.", "ItemDetails");
							notification.SetActive (true);

							show (itemType, lastImage, false);

							itemDetailsButtonText.text = "Equip";
							myself.SetActive (false);
						} else {
							ns.setNotification ("Not enough materials!", "You require 2 logs and 3 rocks in order to craft this item.\nYou currently only have " + inventory.inventory.logs + " logs and " + inventory.inventory.rocks + " rocks.", "ItemDetails");
							notification.SetActive (true);
							myself.SetActive (false);
						}

					} else {
						ns.setNotification ("Not enough materials!", "You require 2 logs and 3 rocks in order to craft this item.\nYou currently only have " + inventory.inventory.logs + " logs and " + inventory.inventory.rocks + " rocks.", "ItemDetails");
						notification.SetActive (true);
						myself.SetActive (false);
					}

				}

			}


			// Campfires are stackable, with no ownership check. For example, 9 logs and 4 rocks
			// become 5 logs, 0 rocks and one more campfire.
			if (itemType == "Campfire") {

				if (inventory.inventory.logs >= 4) {

					if (inventory.inventory.rocks >= 4) {
						inventory.inventory.logs--;
						inventory.inventory.logs--;
						inventory.inventory.logs--;
						inventory.inventory.logs--;

						inventory.inventory.rocks--;
						inventory.inventory.rocks--;
						inventory.inventory.rocks--;
						inventory.inventory.rocks--;

						playerScript.soundbank.PlaySoundWithTag("Craft");

						inventory.inventory.campfire++;

						ns.setNotification ("Crafting Complete!", "A campfire has now been added to your inventory.", "ItemDetails");
						notification.SetActive (true);

						// The button is hidden when another campfire cannot be afforded.
						if (inventory.inventory.logs < 4 || inventory.inventory.rocks < 4) {
							button.SetActive (false);
						}

						show (itemType, lastImage, false);

						itemDetailsButtonText.text = "Use";
						myself.SetActive (false);
					} else {

						ns.setNotification ("Not enough materials!", "You require 4 logs and 4 rocks in order to craft this item.\nYou currently only have " + inventory.inventory.logs + " logs and " + inventory.inventory.rocks + " rocks.", "ItemDetails");
						notification.SetActive (true);
						myself.SetActive (false);
					}


				} else {

					ns.setNotification ("Not enough materials!", "You require 4 logs and 4 rocks in order to craft this item.\nYou currently only have " + inventory.inventory.logs + " logs and " + inventory.inventory.rocks + " rocks.", "ItemDetails");
					notification.SetActive (true);
					myself.SetActive (false);

				}

			}


			// A mattress needs 2 cloth and 2 thread, and the cloth check comes first.
			if (itemType == "Mattress") {

				if (inventory.inventory.cloth >= 2) {

					if (inventory.inventory.thread >= 2) {
						inventory.inventory.cloth--;
						inventory.inventory.cloth--;

						inventory.inventory.thread--;
						inventory.inventory.thread--;

						playerScript.soundbank.PlaySoundWithTag("Craft");

						inventory.inventory.mattress++;

						ns.setNotification ("Crafting Complete!", "A mattress has now been added to your inventory.", "ItemDetails");
						notification.SetActive (true);

						if (inventory.inventory.cloth < 2 || inventory.inventory.thread < 2) {
							button.SetActive (false);
						}

						show (itemType, lastImage, false);

						itemDetailsButtonText.text = "Use";
						myself.SetActive (false);
					} else {
						ns.setNotification ("Not enough materials!", "You require 2 cloth and 2 thread in order to craft this item.\nYou currently only have " + inventory.inventory.cloth + " cloth and " + inventory.inventory.thread + " thread.", "ItemDetails");
						notification.SetActive (true);
						myself.SetActive (false);
					}

				} else {

					ns.setNotification ("Not enough materials!", "You require 2 cloth and 2 thread in order to craft this item.\nYou currently only have " + inventory.inventory.cloth + " cloth and " + inventory.inventory.thread + " thread.", "ItemDetails");
					notification.SetActive (true);
					myself.SetActive (false);
				}

			}


			// Two iron ingots yield 15 bullets. For example, 3 ingots and 0 bullets become 1 ingot
			// and 15 bullets.
			if (itemType == "Bullets") {

				if (inventory.inventory.ironIngot >= 2) {
					inventory.inventory.ironIngot--;
					inventory.inventory.ironIngot--;

					playerScript.soundbank.PlaySoundWithTag("Craft");

					inventory.inventory.bullets = inventory.inventory.bullets + 15;

					ns.setNotification ("Crafting Complete!", "15 extra bullets have just been added to your inventory!", "ItemDetails");
					notification.SetActive (true);

					if (inventory.inventory.ironIngot < 2) {
						button.SetActive (false);
					}

					// Re-opens with backTo "Workbench" and the label "Craft". The bullets view
					// keeps offering another craft, and back() returns to the workbench.
					show (itemType, lastImage, true, "Workbench", "Craft");

					itemDetailsButtonText.text = "Craft";
					myself.SetActive (false);

				} else {

					ns.setNotification ("Not enough materials!", "You require 2 iron ingots in order to craft this item.\nYou currently only have " + inventory.inventory.ironIngot + " iron ingots.", "ItemDetails");
					notification.SetActive (true);
					myself.SetActive (false);
				}

			}


			// The grindstone uses the same 4 logs and 4 rocks as the campfire and can be crafted
			// repeatedly.
			if (itemType == "Grindstone") {

				if (inventory.inventory.logs >= 4) {

					if (inventory.inventory.rocks >= 4) {
						inventory.inventory.logs--;
						inventory.inventory.logs--;
						inventory.inventory.logs--;
						inventory.inventory.logs--;

						inventory.inventory.rocks--;
						inventory.inventory.rocks--;
						inventory.inventory.rocks--;
						inventory.inventory.rocks--;

						playerScript.soundbank.PlaySoundWithTag("Craft");

						inventory.inventory.grindstone++;

						ns.setNotification ("Crafting Complete!", "A grindstone has now been added to your inventory.", "ItemDetails");
						notification.SetActive (true);

						if (inventory.inventory.logs < 4 || inventory.inventory.rocks < 4) {
							button.SetActive (false);
						}

						show (itemType, lastImage, false);

						itemDetailsButtonText.text = "Use";
						myself.SetActive (false);
					} else {

						ns.setNotification ("Not enough materials!", "You require 4 logs and 4 rocks in order to craft this item.\nYou currently only have " + inventory.inventory.logs + " logs and " + inventory.inventory.rocks + " rocks.", "ItemDetails");
						notification.SetActive (true);
						myself.SetActive (false);
					}


				} else {

					ns.setNotification ("Not enough materials!", "You require 4 logs and 4 rocks in order to craft this item.\nYou currently only have " + inventory.inventory.logs + " logs and " + inventory.inventory.rocks + " rocks.", "ItemDetails");
					notification.SetActive (true);
					myself.SetActive (false);

				}

			}


			// The furnace has three nested checks: 4 logs, 4 rocks and 10 charcoal. The failure
			// text lists the recipe but not the current counts.
			if (itemType == "Furnace") {

				if (inventory.inventory.logs >= 4) {

					if (inventory.inventory.rocks >= 4) {

						if (inventory.inventory.charcoal >= 10) {
							inventory.inventory.logs = inventory.inventory.logs - 4;

							inventory.inventory.rocks = inventory.inventory.rocks - 4;

							inventory.inventory.charcoal = inventory.inventory.charcoal - 10;

							playerScript.soundbank.PlaySoundWithTag("Craft");

							// The result goes into the counter named furness, which show reads for
							// the Furnace key.
							inventory.inventory.furness++;

							ns.setNotification ("Crafting Complete!", "A furness has now been added to your inventory.", "ItemDetails");
							notification.SetActive (true);

							if (inventory.inventory.logs < 4 || inventory.inventory.rocks < 4 || inventory.inventory.charcoal < 10) {
								button.SetActive (false);
							}

							show (itemType, lastImage, false);

							itemDetailsButtonText.text = "Use";
							myself.SetActive (false);
						} else {

							ns.setNotification ("Not enough materials!", "You require 4 x Logs, 4x Rocks and 10 x Charcoal in order to craft this item.", "ItemDetails");
							notification.SetActive (true);
							myself.SetActive (false);

						}

					} else {

						ns.setNotification ("Not enough materials!", "You require 4 x Logs, 4x Rocks and 10 x Charcoal in order to craft this item.", "ItemDetails");
						notification.SetActive (true);
						myself.SetActive (false);

					}


				} else {

					ns.setNotification ("Not enough materials!", "You require 4 x Logs, 4x Rocks and 10 x Charcoal in order to craft this item.", "ItemDetails");
					notification.SetActive (true);
					myself.SetActive (false);

				}

			}


			// A workbench needs 6 logs and 2 iron ingots. For example, 7 logs and 2 ingots become
			// 1 log and 0 ingots.
			if (itemType == "WorkBench") {

				if (inventory.inventory.logs >= 6) {

					if (inventory.inventory.ironIngot >= 2) {
						inventory.inventory.logs = inventory.inventory.logs - 6;

						inventory.inventory.ironIngot = inventory.inventory.ironIngot - 2;

						playerScript.soundbank.PlaySoundWithTag("Craft");

						inventory.inventory.workbench++;

						ns.setNotification ("Crafting Complete!", "A workbench has now been added to your inventory.", "ItemDetails");
						notification.SetActive (true);

						if (inventory.inventory.logs < 6 || inventory.inventory.ironIngot < 2) {
							button.SetActive (false);
						}

						show (itemType, lastImage, false);

						itemDetailsButtonText.text = "Use";
						myself.SetActive (false);
					} else {

						ns.setNotification ("Not enough materials!", "You require 6 x Logs and 2x Iron Ingots in order to craft this item.", "ItemDetails");
						notification.SetActive (true);
						myself.SetActive (false);
					}

				} else {

					ns.setNotification ("Not enough materials!", "You require 6 x Logs and 2x Iron Ingots in order to craft this item.", "ItemDetails");
					notification.SetActive (true);
					myself.SetActive (false);

				}

			}


			if (itemType == "BrickFoundation") {

				// The check here is 5 rocks, as show lists.
				if (inventory.inventory.rocks >= 5) {

					// Clay is checked only after rocks pass. Both shortfalls give the same
					// message.
					if (inventory.inventory.clay >= 2) {
						inventory.inventory.rocks = inventory.inventory.rocks - 5;

						inventory.inventory.clay = inventory.inventory.clay - 2;

						playerScript.soundbank.PlaySoundWithTag("Craft");

						inventory.inventory.brickfoundation++;

						ns.setNotification ("Crafting Complete!", "A brick foundation has now been added to your inventory.", "ItemDetails");
						notification.SetActive (true);

						if (inventory.inventory.rocks < 5 || inventory.inventory.clay < 2) {
							button.SetActive (false);
						}

						show (itemType, lastImage, false);

						itemDetailsButtonText.text = "Use";
						myself.SetActive (false);
					} else {

						ns.setNotification ("Not enough materials!", "You require 5 x rocks and 2 x Clay in order to craft this item.", "ItemDetails");
						notification.SetActive (true);
						myself.SetActive (false);

					}

				} else {

					ns.setNotification ("Not enough materials!", "You require 5 x rocks and 2 x Clay in order to craft this item.", "ItemDetails");
					notification.SetActive (true);
					myself.SetActive (false);

				}

			}


			// Wooden pieces have a single check: 3 logs become one piece, so 7 logs allow two
			// crafts.
			if (itemType == "WoodFoundation") {

				if (inventory.inventory.logs >= 3) {
					inventory.inventory.logs = inventory.inventory.logs - 3;

					playerScript.soundbank.PlaySoundWithTag("Craft");

					inventory.inventory.woodfoundation++;

					ns.setNotification ("Crafting Complete!", "A wooden foundation has now been added to your inventory.", "ItemDetails");
					notification.SetActive (true);

					if (inventory.inventory.logs < 3) {
						button.SetActive (false);
					}

					show (itemType, lastImage, false);

					itemDetailsButtonText.text = "Use";
					myself.SetActive (false);
				} else {

					ns.setNotification ("Not enough materials!", "You require 3 x logs in order to craft this item.", "ItemDetails");
					notification.SetActive (true);
					myself.SetActive (false);

				}

			}


			if (itemType == "WoodWall") {

				if (inventory.inventory.logs >= 3) {
					inventory.inventory.logs = inventory.inventory.logs - 3;

					playerScript.soundbank.PlaySoundWithTag("Craft");

					inventory.inventory.woodwall++;

					ns.setNotification ("Crafting Complete!", "A wooden wall has now been added to your inventory.", "ItemDetails");
					notification.SetActive (true);

					if (inventory.inventory.logs < 3) {
						button.SetActive (false);
					}

					show (itemType, lastImage, false);

					itemDetailsButtonText.text = "Use";
					myself.SetActive (false);
				} else {

					ns.setNotification ("Not enough materials!", "You require 3 x logs in order to craft this item.", "ItemDetails");
					notification.SetActive (true);
					myself.SetActive (false);

				}

			}


			if (itemType == "WoodDoorFrame") {

				if (inventory.inventory.logs >= 3) {
					inventory.inventory.logs = inventory.inventory.logs - 3;

					// Here the counter is raised before the sound plays. The order has no effect
					// on the result.
					inventory.inventory.wooddoorframe++;

					playerScript.soundbank.PlaySoundWithTag("Craft");

					ns.setNotification ("Crafting Complete!", "A wooden door frame has now been added to your inventory.", "ItemDetails");
					notification.SetActive (true);

					if (inventory.inventory.logs < 3) {
						button.SetActive (false);
					}

					show (itemType, lastImage, false);

					itemDetailsButtonText.text = "Use";
					myself.SetActive (false);

				} else {

					ns.setNotification ("Not enough materials!", "You require 3 x logs in order to craft this item.", "ItemDetails");
					notification.SetActive (true);
					myself.SetActive (false);

				}

			}


			// The wooden roof follows the same 3-log rule as the wooden foundation, wall and door
			// frame.
			if (itemType == "WoodRoof") {

				if (inventory.inventory.logs >= 3) {
					inventory.inventory.logs = inventory.inventory.logs - 3;

					inventory.inventory.woodroof++;

					playerScript.soundbank.PlaySoundWithTag("Craft");

					ns.setNotification ("Crafting Complete!", "A wooden roof has now been added to your inventory.", "ItemDetails");
					notification.SetActive (true);

					if (inventory.inventory.logs < 3) {
						button.SetActive (false);
					}

					show (itemType, lastImage, false);

					itemDetailsButtonText.text = "Use";
					myself.SetActive (false);
				} else {

					ns.setNotification ("Not enough materials!", "You require 3 x logs in order to craft this item.", "ItemDetails");
					notification.SetActive (true);
					myself.SetActive (false);

				}

			}

			// Brick pieces all cost 5 rocks and 2 clay. For example, 6 rocks and 3 clay become 1
			// rock and 1 clay.
			if (itemType == "BrickRoof") {

				if (inventory.inventory.rocks >= 5) {

					if (inventory.inventory.clay >= 2) {
						inventory.inventory.rocks = inventory.inventory.rocks - 5;

						inventory.inventory.clay = inventory.inventory.clay - 2;

						playerScript.soundbank.PlaySoundWithTag("Craft");

						inventory.inventory.brickroof++;

						ns.setNotification ("Crafting Complete!", "A brick roof has now been added to your inventory.", "ItemDetails");
						notification.SetActive (true);

						if (inventory.inventory.rocks < 5 || inventory.inventory.clay < 2) {
							button.SetActive (false);
						}

						show (itemType, lastImage, false);

						itemDetailsButtonText.text = "Use";
						myself.SetActive (false);
					} else {

						ns.setNotification ("Not enough materials!", "You require 5 x rocks and 2 x Clay in order to craft this item.", "ItemDetails");
						notification.SetActive (true);
						myself.SetActive (false);

					}

				} else {

					ns.setNotification ("Not enough materials!", "You require 5 x rocks and 2 x Clay in order to craft this item.", "ItemDetails");
					notification.SetActive (true);
					myself.SetActive (false);

				}

			}


			// Same brick recipe as the foundation, so the stock left decides whether the button
			// stays visible.
			if (itemType == "BrickWall") {

				if (inventory.inventory.rocks >= 5) {

					if (inventory.inventory.clay >= 2) {
						inventory.inventory.rocks = inventory.inventory.rocks - 5;

						inventory.inventory.clay = inventory.inventory.clay - 2;

						playerScript.soundbank.PlaySoundWithTag("Craft");

						inventory.inventory.brickwall++;

						ns.setNotification ("Crafting Complete!", "A brick wall has now been added to your inventory.", "ItemDetails");
						notification.SetActive (true);

						if (inventory.inventory.rocks < 5 || inventory.inventory.clay < 2) {
							button.SetActive (false);
						}

						show (itemType, lastImage, false);

						itemDetailsButtonText.text = "Use";
						myself.SetActive (false);
					} else {

						ns.setNotification ("Not enough materials!", "You require 5 x rocks and 2 x Clay in order to craft this item.", "ItemDetails");
						notification.SetActive (true);
						myself.SetActive (false);

					}

				} else {

					ns.setNotification ("Not enough materials!", "You require 5 x rocks and 2 x Clay in order to craft this item.", "ItemDetails");
					notification.SetActive (true);
					myself.SetActive (false);

				}

			}


			// The brick door frame repeats the brick recipe and the same refresh-then-hide order.
			if (itemType == "BrickDoorFrame") {

				if (inventory.inventory.rocks >= 5) {

					if (inventory.inventory.clay >= 2) {
						inventory.inventory.rocks = inventory.inventory.rocks - 5;

						inventory.inventory.clay = inventory.inventory.clay - 2;

						playerScript.soundbank.PlaySoundWithTag("Craft");

						inventory.inventory.brickdoorframe++;

						ns.setNotification ("Crafting Complete!", "A brick door frame has now been added to your inventory.", "ItemDetails");
						notification.SetActive (true);

						if (inventory.inventory.rocks < 5 || inventory.inventory.clay < 2) {
							button.SetActive (false);
						}

						show (itemType, lastImage, false);

						itemDetailsButtonText.text = "Use";
						myself.SetActive (false);
					} else {

						ns.setNotification ("Not enough materials!", "You require 5 x rocks and 2 x Clay in order to craft this item.", "ItemDetails");
						notification.SetActive (true);
						myself.SetActive (false);

					}

				} else {

					ns.setNotification ("Not enough materials!", "You require 5 x rocks and 2 x Clay in order to craft this item.", "ItemDetails");
					notification.SetActive (true);
					myself.SetActive (false);

				}

			}


			// A bandage costs 2 cloth. Bandages stack, and no affordability check hides the button
			// afterwards.
			if (itemType == "Bandage") {

				if (inventory.inventory.cloth >= 2) {
					inventory.inventory.cloth--;
					inventory.inventory.cloth--;

					playerScript.soundbank.PlaySoundWithTag("Craft");

					inventory.inventory.bandages++;

					ns.setNotification ("Crafting Complete!", "A bandage has now been added to your inventory.", "ItemDetails");
					notification.SetActive (true);

					show (itemType, lastImage, false);

					itemDetailsButtonText.text = "Use";
					myself.SetActive (false);
				} else {

					ns.setNotification ("Not enough materials!", "You require 2 cloth in order to craft this item.\nYou currently only have " + inventory.inventory.cloth + " cloth.", "ItemDetails");
					notification.SetActive (true);
					myself.SetActive (false);

				}

			}


			// The tent needs cloth, thread, logs and rocks, checked in that nested order. Every
			// shortfall gives the same generic message without counts.
			if (itemType == "Tent") {

				if (inventory.inventory.cloth >= 2) {

					if (inventory.inventory.thread >= 6) {

						if (inventory.inventory.logs >= 4) {

							if (inventory.inventory.rocks >= 4) {
								inventory.inventory.logs = inventory.inventory.logs - 4;

								inventory.inventory.rocks = inventory.inventory.rocks - 4;

								inventory.inventory.thread = inventory.inventory.thread - 6;

								inventory.inventory.cloth = inventory.inventory.cloth - 2;

								playerScript.soundbank.PlaySoundWithTag("Craft");

								inventory.inventory.tent++;

								ns.setNotification ("Crafting Complete!", "A tent has now been added to your inventory.", "ItemDetails");
								notification.SetActive (true);

								// The button is hidden when any one of the four materials falls
								// below its requirement.
								if (inventory.inventory.cloth < 2 || inventory.inventory.rocks < 4 || inventory.inventory.logs < 4 || inventory.inventory.thread < 6) {
									button.SetActive (false);
								}

								show (itemType, lastImage, false);

								itemDetailsButtonText.text = "Use";
								myself.SetActive (false);
							} else {

								ns.setNotification ("Not enough materials!", "You do not have the required materials to craft this item.", "ItemDetails");
								notification.SetActive (true);
								myself.SetActive (false);

							}

						} else {

							ns.setNotification ("Not enough materials!", "You do not have the required materials to craft this item.", "ItemDetails");
							notification.SetActive (true);
							myself.SetActive (false);

						}

					} else {

						ns.setNotification ("Not enough materials!", "You do not have the required materials to craft this item.", "ItemDetails");
						notification.SetActive (true);
						myself.SetActive (false);

					}

				} else {

					ns.setNotification ("Not enough materials!", "You do not have the required materials to craft this item.", "ItemDetails");
					notification.SetActive (true);
					myself.SetActive (false);

				}

			} 

			// A single handgun only: 5 iron ingots, 2 logs and 2 silver ingots, all checked before
			// any is removed.
			if (itemType == "Gun") {

				if (inventory.inventory.gun > 0) {
					ns.setNotification ("You already own a handgun!", "Open your inventory to use it.", "ItemDetails");
					notification.SetActive (true);
					myself.SetActive (false);
				} else {

					if (inventory.inventory.ironIngot >= 5) {

						if (inventory.inventory.logs >= 2) {

							if (inventory.inventory.silverIngot >= 2) {
								inventory.inventory.ironIngot = inventory.inventory.ironIngot - 5;

								inventory.inventory.logs = inventory.inventory.logs - 2;

								inventory.inventory.silverIngot = inventory.inventory.silverIngot - 2;

								playerScript.soundbank.PlaySoundWithTag("Craft");

								inventory.inventory.gun++;

								ns.setNotification ("Crafting Complete!", "A handgun has now been added to your inventory.", "ItemDetails");
								notification.SetActive (true);

								if (inventory.inventory.ironIngot < 5 || inventory.inventory.logs < 2 || inventory.inventory.silverIngot < 2) {
									button.SetActive (false);
								}

								show (itemType, lastImage, false);

								itemDetailsButtonText.text = "Equip";
								myself.SetActive (false);
							} else {

								ns.setNotification ("Not enough materials!", "You require 5 iron ingots, 2 logs and 2 silver ingots in order to craft this item.\n" +
									"You currently only have " + inventory.inventory.ironIngot + " iron ingots, " + inventory.inventory.logs +
									" logs and " + inventory.inventory.silverIngot + " silver ingots.", "ItemDetails");
								notification.SetActive (true);
								myself.SetActive (false);

							}

						} else {

							ns.setNotification ("Not enough materials!", "You require 5 iron ingots, 2 logs and 2 silver ingots in order to craft this item.\n" +
								"You currently only have " + inventory.inventory.ironIngot + " iron ingots, " + inventory.inventory.logs +
								" logs and " + inventory.inventory.silverIngot + " silver ingots.", "ItemDetails");
							notification.SetActive (true);
							myself.SetActive (false);

						}

					} else {

						ns.setNotification ("Not enough materials!", "You require 5 iron ingots, 2 logs and 2 silver ingots in order to craft this item.\n" +
							"You currently only have " + inventory.inventory.ironIngot + " iron ingots, " + inventory.inventory.logs +
							" logs and " + inventory.inventory.silverIngot + " silver ingots.", "ItemDetails");
						notification.SetActive (true);
						myself.SetActive (false);

					}

				}

			}


		} else {
			// Any other label, such as "Build" from a caller, is handed to the crafting component.
			// No Invoke runs here, so the button stays disabled until show or OnEnable re-enables
			// it.
			crafting.craftItem (itemType);
		}


	}

	/// <summary>
	/// Fills the panel and sets button visibility according to the label. Craft and Build always
	/// show the button and the recipe. Equip always shows the button and clears the count. Any
	/// other label shows the count and hides the button if the count parses below 1 or the label is
	/// empty. For example, "0" with Eat is hidden, and "3" with Eat is shown.
	/// </summary>
	public void setView(string title, string count, string desc, string buttonText, Image image, string itemType, string BackTo = "", string requiresText = "") {

		if (buttonText == "Craft" || buttonText == "Build") {
			button.SetActive (true);
			itemDetailsCount.text = string.Empty;
			itemDetailsRequiresText.text = requiresText;
			itemDetailsCount.text = count;
		} else if (buttonText == "Equip") {
			itemDetailsCount.text = string.Empty;
			button.SetActive (true);
			itemDetailsRequiresText.text = requiresText;
		} else { 
			itemDetailsCount.text = count;
			itemDetailsRequiresText.text = requiresText;
			// The count is parsed only when it is non-empty, so items passed with an empty count
			// never reach int.Parse. The counts from show come from integer ToString calls.
			if (count != string.Empty && int.Parse (count) < 1) {
				button.SetActive (false);
			} else if (buttonText.Equals (string.Empty)) {
				button.SetActive (false);
			} else { 
				button.SetActive (true);
			}
		}

		// overrideSprite changes what the Image draws without replacing its assigned sprite.
		itemDetailsImage.overrideSprite = image.sprite;

		// Set again so that callers who go straight to setView also update the key UseItemButton
		// reads.
		this.itemType = itemType;

		// Activating an inactive panel fires OnEnable, which makes the button interactable again.
		gameObject.SetActive (true);
		itemDetailsTitle.text = title;
		itemDetailsText.text = desc;
		itemDetailsButtonText.text = buttonText;

		gameObject.SetActive (true);

	}

	// Use this for initialization
	void Start () {
        // Resolved on the first frame. back() needs menu, and every successful craft needs
        // playerScript for its sound.
        playerScript = FindObjectOfType<PlayerScript>();
        menu = FindObjectOfType<MainMenuScript>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
