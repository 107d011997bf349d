using UnityEngine;

// Builds what the item details ask for ("Build"): the player's inventory puts a held buildable in
// front of the crosshair.
public class CraftingScript : MonoBehaviour {

	public bool showCraftingGUI;

	public void craftItem (string itemType) {
		InventoryScript inventory = FindObjectOfType (typeof(InventoryScript)) as InventoryScript;
		inventory.useItem (itemType);
	}
}
