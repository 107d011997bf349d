/*
 * Switches the main menu between its panels. showPanel hides all nine panels and every book, then
 * activates the menu and the one panel asked for, and closeMenu hides them all along with the
 * menu. Every panel field and book must be assigned before any show or close call, because
 * hidePanels touches each one. notificationBack and itemDetailsShow route between panels by the
 * names they are given.
 */
using UnityEngine;
using UnityEngine.UI;

// The main menu. Its child panels are shown one at a time.
public class MainMenuScript : MonoBehaviour {

	public GameObject inventory;
	public GameObject itemDetails;
	public GameObject notification;
	public GameObject purchase;
	public GameObject cooking;
	public GameObject workbench;
	public GameObject grindstone;
	public GameObject furness;
	public GameObject gameOver;
	public GameObject[] books;

	private void hidePanels () {
		foreach (GameObject panel in new GameObject[] { inventory, itemDetails, notification, purchase, cooking, workbench, grindstone, furness, gameOver })
			panel.SetActive(false);
		foreach (GameObject book in books)
			book.SetActive(false);
	}

	// The menu open with only this panel shown.
	private void showPanel (GameObject panel) {
		// Hiding first and activating after leaves exactly one panel showing, even when the same
		// panel is asked for twice.
		hidePanels ();
		gameObject.SetActive(true);
		panel.SetActive(true);
	}

	public void showMenu () {
		gameObject.SetActive(true);
	}

	public void closeMenu () {
		hidePanels ();
		gameObject.SetActive(false);
	}

	public void showInventory () {
		showPanel (inventory);
	}

	public void inventoryBack () {
		// The menu object itself stays active here.
		inventory.SetActive(false);
		itemDetails.SetActive(false);
	}

	// backTo names the panel the details go back to.
	public void itemDetailsShow (string itemType, Image image, bool forceShowButton, string buttonText, string backTo) {
		// Only the inventory and workbench panels are hidden before the details open;
		// ItemDetailsScript.show takes backTo before buttonText, the reverse of this method's
		// order.
		inventory.SetActive(false);
		workbench.SetActive(false);
		gameObject.SetActive(true);
		itemDetails.SetActive(true);
		itemDetails.GetComponent<ItemDetailsScript>().show(itemType, image, forceShowButton, backTo, buttonText);
	}

	public void showNotification () {
		showPanel (notification);
	}

	// Leaves the notification or purchase screen for the screen it was opened from.
	public void notificationBack (string backTo) {
		notification.SetActive(false);
		purchase.SetActive(false);
		// A backTo that matches none of these names leaves the menu open with no panel shown.
		if (backTo == "ItemDetails")
			showPanel (itemDetails);
		else if (backTo == "Cooking")
			showCooking ();
		else if (backTo == "Inventory")
			showInventory ();
		else if (backTo == "Workbench")
			showWorkbench ();
		else if (backTo == "Game")
			closeMenu ();
	}

	public void showCooking () {
		showPanel (cooking);
	}

	public void showWorkbench () {
		showPanel (workbench);
	}

	public void showGrindstone () {
		showPanel (grindstone);
	}

	public void showFurness () {
		showPanel (furness);
	}

	public void showGameOver () {
		showPanel (gameOver);
	}

	// Books 1 to 5.
	public void showBook (int book) {
		// Book 1 is books[0], so the index is book - 1.
		showPanel (books[book - 1]);
	}
}
