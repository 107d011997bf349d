// How many of each item the player, a station or a save holds. Every count starts at 0.
[System.Serializable]
public class Inventory {

	// Food and drink
	public int apples, bananas, carrots, berries, mushrooms, fish, cookedFish, crabs, rawMeat, cookedMeat;
	public int emptybottles, bottles, cleanWater;
	// Materials
	public int logs, rocks, clay, charcoal, sulphur, cotton, thread, cloth, hide, rope;
	public int ironOre, silverOre, goldOre, ironIngot, silverIngot, goldIngot;
	// Tools, weapons and gear
	public int axe, pickaxe, torch, gun, bullets, bandages, waterpouch;
	// Things to place
	public int campfire, tent, mattress, furness, grindstone, workbench;
	public int woodfoundation, woodwall, woodroof, wooddoorframe;
	public int brickfoundation, brickwall, brickroof, brickdoorframe;
}
