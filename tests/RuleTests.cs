using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

// The rules the jobs rest on, played through the example's commands.
public class RuleTests : PlayTest {

	// Sets the player's counts, e.g. "logs:2 rocks:3".
	static void Give (string counts) {
		foreach (string pair in counts.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
			string[] kv = pair.Split(':');
			typeof(Inventory).GetField(kv[0]).SetValue(Held, int.Parse(kv[1]));
		}
	}

	static int Count (string field) {
		return (int)typeof(Inventory).GetField(field).GetValue(Held);
	}

	// Places a held item as the player does: Use it from the inventory, then Interact on the ground ahead.
	static void Place (string item, string field) {
		Give(field + ":1");
		Run("key i", "click Inventory openPage Structures", "click Inventory Use " + item, "frames 1", "press Interact");
	}

	// Opens an item's details from its inventory page, or from a placed workbench, and clicks its button.
	static void Craft (string item, string page, string cost) {
		Give(cost);
		if (page == "Workbench") {
			Place("WorkBench", "workbench");
			Run("interact Workbench", "click Workbench showDetails " + item);
		} else {
			Run("key i", "click Inventory openPage " + page, "click Inventory showDetails " + item);
		}
		Run("click ItemDetails UseItemButton");
	}

	// The player's placed objects with that tag (the placer's ghost is not one).
	static int Placed (string tag) {
		return GameObject.FindGameObjectsWithTag(tag).Count(go => go.name != "Ghost");
	}

	static Effect CameraEffect (string name) {
		return Player.GetComponentInChildren<Camera>().GetComponents<Effect>().First(e => e.name == name);
	}

	static bool HeartBeating {
		get { return Named("HeartBeat").GetComponent<AudioSource>().isPlaying; }
	}

	// Each recipe charges exactly its cost and gives its product; with any one material one short
	// it says so and spends nothing.
	[Theory]
	[InlineData("Torch", "Weapons", "logs:2", "torch", 1, "Crafting Successful!")]
	[InlineData("PickAxe", "Weapons", "logs:2 rocks:3", "pickaxe", 1, "Crafting Successful!")]
	[InlineData("Thread", "Materials", "cotton:5", "thread", 1, "Crafting Successful!")]
	[InlineData("Cloth", "Materials", "hide:2", "cloth", 1, "Crafting Successful!")]
	[InlineData("WaterPouch", "Clothing", "cloth:2 thread:5 hide:2", "waterpouch", 1, "Crafting Successful!")]
	[InlineData("Bandage", "Medical", "cloth:2", "bandages", 1, "Crafting Complete!")]
	[InlineData("Campfire", "Structures", "logs:4 rocks:4", "campfire", 1, "Crafting Complete!")]
	[InlineData("Mattress", "Structures", "cloth:2 thread:2", "mattress", 1, "Crafting Complete!")]
	[InlineData("Grindstone", "Structures", "logs:4 rocks:4", "grindstone", 1, "Crafting Complete!")]
	[InlineData("Furnace", "Structures", "logs:4 rocks:4 charcoal:10", "furness", 1, "Crafting Complete!")]
	[InlineData("WorkBench", "Structures", "logs:6 ironIngot:2", "workbench", 1, "Crafting Complete!")]
	[InlineData("Tent", "Structures", "cloth:2 thread:6 logs:4 rocks:4", "tent", 1, "Crafting Complete!")]
	[InlineData("BrickFoundation", "Structures", "rocks:5 clay:2", "brickfoundation", 1, "Crafting Complete!")]
	[InlineData("BrickWall", "Structures", "rocks:5 clay:2", "brickwall", 1, "Crafting Complete!")]
	[InlineData("BrickRoof", "Structures", "rocks:5 clay:2", "brickroof", 1, "Crafting Complete!")]
	[InlineData("BrickDoorFrame", "Structures", "rocks:5 clay:2", "brickdoorframe", 1, "Crafting Complete!")]
	[InlineData("WoodFoundation", "Structures", "logs:3", "woodfoundation", 1, "Crafting Complete!")]
	[InlineData("WoodWall", "Structures", "logs:3", "woodwall", 1, "Crafting Complete!")]
	[InlineData("WoodRoof", "Structures", "logs:3", "woodroof", 1, "Crafting Complete!")]
	[InlineData("WoodDoorFrame", "Structures", "logs:3", "wooddoorframe", 1, "Crafting Complete!")]
	[InlineData("Bullets", "Workbench", "ironIngot:2", "bullets", 15, "Crafting Complete!")]
	[InlineData("Gun", "Workbench", "ironIngot:5 logs:2 silverIngot:2", "gun", 1, "Crafting Complete!")]
	public void RecipeChargesItsCost (string item, string page, string cost, string product, int gain, string title) {
		Global.isFullVersion = true;
		Craft(item, page, cost);
		Assert.Equal(gain, Count(product));
		string[] materials = cost.Split(' ').Select(p => p.Split(':')[0]).ToArray();
		// The details list what is charged.
		Assert.All(cost.Split(' '), p => Assert.Contains("/" + p.Split(':')[1] + " x", TextOf("ItemDetails", "itemDetailsRequiresText")));
		Assert.All(materials, m => Assert.Equal(0, Count(m)));
		Assert.True(Shown("Notification"));
		Assert.Equal(title, TextOf("Notification", "notificationTitle"));

		foreach (string shortOne in materials) {
			// A fresh start: the details take one click a second.
			Program.Start(saveDir);
			string given = string.Join(" ", cost.Split(' ').Select(p => p.StartsWith(shortOne + ":") ? shortOne + ":" + (int.Parse(p.Split(':')[1]) - 1) : p));
			Craft(item, page, given);
			Assert.Equal(0, Count(product));
			Assert.Equal(given, string.Join(" ", materials.Select(m => m + ":" + Count(m))));
			Assert.True(Shown("Notification"));
			Assert.Equal("Not enough materials!", TextOf("Notification", "notificationTitle"));
		}
	}

	// In the free version an item off the free list ends at the purchase screen and spends nothing;
	// one on the list is crafted.
	[Theory]
	[InlineData("WaterPouch", "Clothing", "cloth:2 thread:5 hide:2", "waterpouch", false)]
	[InlineData("Thread", "Materials", "cotton:5", "thread", true)]
	public void FreeVersionGate (string item, string page, string cost, string product, bool onList) {
		Craft(item, page, cost);
		Assert.Equal(!onList, Shown("Purchase"));
		Assert.Equal(onList, Shown("Notification"));
		Assert.Equal(onList ? 1 : 0, Count(product));
		if (!onList) {
			Assert.Equal("Not Available In Demo", TextOf("Purchase", "title"));
			Assert.Equal(cost, string.Join(" ", cost.Split(' ').Select(p => p.Split(':')[0] + ":" + Count(p.Split(':')[0]))));
		}
	}

	// A second click within a real second is dropped; a click a second later counts again.
	[Fact]
	public void DetailsButtonTakesOneClickASecond () {
		Craft("Thread", "Materials", "cotton:15");
		Run("click Notification goBack", "click ItemDetails UseItemButton");
		Assert.Equal(1, Held.thread);
		Thread.Sleep(1100);
		Run("click ItemDetails UseItemButton");
		Assert.Equal(2, Held.thread);
		Assert.Equal(5, Held.cotton);
	}

	// Thirst and hunger rise 0.13 a frame outdoors and stay under a roof.
	[Theory]
	[InlineData(false, 1.3f, "Normal")]
	[InlineData(true, 0f, "Indoors")]
	public void ThirstAndHungerRiseOutdoorsOnly (bool underRoof, float rise, string status) {
		if (underRoof) {
			Give("woodroof:1");
			Run("key ]", "frames 1", "press Interact", "move 0 0.5 2");
		}
		Run("set Player PlayerScript thirst 100", "set Player PlayerScript hunger 200");
		float thirst = Stats.thirst, hunger = Stats.hunger;
		Run("frames 10");
		Assert.Equal(thirst + rise, Stats.thirst, 3);
		Assert.Equal(hunger + rise, Stats.hunger, 3);
		Assert.Equal(status, Status);
	}

	// The fills are normal up to 800, warning over it and critical at the cap of 1000, where the
	// value stays and health starts to fall.
	[Theory]
	[InlineData(700, 86, 164, 199, 0, 183, 0)]
	[InlineData(850, 212, 122, 0, 212, 122, 0)]
	[InlineData(999, 255, 0, 0, 255, 0, 0)]
	public void FillColoursAndCap (int start, byte tr, byte tg, byte tb, byte hr, byte hg, byte hb) {
		Run("set Player PlayerScript thirst " + start, "set Player PlayerScript hunger " + start, "frames 10");
		Assert.Equal((Color)new Color32(tr, tg, tb, 255), Stats.thirstFill.color);
		Assert.Equal((Color)new Color32(hr, hg, hb, 255), Stats.hungerFill.color);
		bool capped = start == 999;
		Assert.Equal(capped, Stats.thirst == 1000f && Stats.hunger == 1000f);
		Assert.Equal(capped, Events.Health.Get() < 1f);
	}

	// Under water oxygen drops 3 a frame; at 0 the player drowns and loses health; out of water it
	// refills 3 a frame.
	[Fact]
	public void OxygenAndDrowning () {
		Run("set Player PlayerScript isUnderwater true", "set Player PlayerScript oxygen 30");
		float oxygen = Stats.oxygen;
		Run("frames 4");
		Assert.Equal(oxygen - 12, Stats.oxygen);
		Run("wait 1");
		Assert.Equal(0f, Stats.oxygen);
		Assert.Equal((Color)new Color32(255, 0, 0, 255), Stats.oxygenFill.color);
		Assert.Equal("Drowning", Status);
		Assert.True(CameraEffect("Drowning").enabled);
		Assert.Equal("You are drowning!", Events.HUDMessage);
		float health = Events.Health.Get();
		Run("frames 5");
		Assert.True(Events.Health.Get() < health);
		Run("set Player PlayerScript isUnderwater false", "frames 4");
		Assert.Equal(15f, Stats.oxygen);
		Assert.Equal("Normal", Status);
		Assert.False(CameraEffect("Drowning").enabled);
	}

	// Health crossing below 30 brings the injured effect, the heartbeat and the notice; back above
	// 30 they go.
	[Fact]
	public void CriticalHealthCrossing () {
		Events.Health.Set(0.25f);
		Run("frames 1");
		Assert.True(CameraEffect("Injured").enabled);
		Assert.True(HeartBeating);
		Assert.Equal("You are in critical condition!", Events.HUDMessage);
		Assert.Equal("Critical", Status);
		Events.Health.Set(0.5f);
		Run("frames 1");
		Assert.False(CameraEffect("Injured").enabled);
		Assert.False(HeartBeating);
		Assert.Equal("Normal", Status);
	}

	// Starting below 30 crosses nothing, so nothing is triggered.
	[Fact]
	public void StartingBelowCriticalTriggersNothing () {
		Host.LoadLevel("Forest");
		Events.Health.Set(0.25f);
		Run("frames 2");
		Assert.False(CameraEffect("Injured").enabled);
		Assert.False(HeartBeating);
		Assert.NotEqual("You are in critical condition!", Events.HUDMessage);
		Assert.Equal("Critical", Status);
	}

	// A station makes one ingot of two ore each burnLength, iron before silver before gold, and
	// stops when every ore is under two.
	[Theory]
	[InlineData("Furnace", "furness", "Furnace", "Furness")]
	[InlineData("Grindstone", "grindstone", "Grindstone", "Grindstone")]
	[InlineData("WorkBench", "workbench", "Workbench", "Workbench")]
	public void StationChain (string item, string field, string tag, string menu) {
		Place(item, field);
		Give("ironOre:5 silverOre:2 goldOre:3");
		Run("interact " + tag, "click " + menu + " AddAll", "wait 20");
		int[][] ingots = { new[] { 1, 0, 0 }, new[] { 2, 0, 0 }, new[] { 2, 1, 0 }, new[] { 2, 1, 1 }, new[] { 2, 1, 1 } };
		foreach (int[] expected in ingots) {
			// Kept fed and watered: at the caps the player would die before the chain ends.
			Run("set Player PlayerScript thirst 0", "set Player PlayerScript hunger 0", "wait 40", "click " + menu + " TakeAll");
			Assert.Equal(expected, new[] { Held.ironIngot, Held.silverIngot, Held.goldIngot });
		}
		Component station = GameObject.FindGameObjectWithTag(tag).GetComponents<MonoBehaviour>().First(c => c.GetType().Name.EndsWith("Script") && c.GetType().GetMethod("getInventory") != null);
		Inventory store = (Inventory)station.GetType().GetMethod("getInventory").Invoke(station, null);
		Assert.Equal(new[] { 1, 0, 1 }, new[] { store.ironOre, store.silverOre, store.goldOre });
	}

	// A campfire burns a log into charcoal each burnLength, cooking a meat and boiling a bottle as it
	// goes; it goes out with the last log, and TakeAll gives the products back.
	[Fact]
	public void CampfireBurnsLogByLog () {
		Place("Campfire", "campfire");
		Give("logs:2 rawMeat:1 bottles:2");
		Run("interact Campfire", "click Cooking AddLog", "click Cooking AddLog", "click Cooking AddItem RawMeat",
			"click Cooking AddItem Bottle", "click Cooking AddItem Bottle", "wait 20");
		GameObject fire = GameObject.FindGameObjectWithTag("Campfire").transform.Find("fire").gameObject;
		string[] counts = { "logCount", "charcoalCount", "rawMeatCount2", "cookedMeatCount", "dirtyWaterCount2", "cleanWaterCount" };
		Assert.True(fire.activeSelf);
		Assert.Equal("2 0 1 0 2 0", string.Join(" ", counts.Select(c => TextOf("Cooking", c))));
		Run("wait 40");
		Assert.True(fire.activeSelf);
		Assert.Equal("1 1 0 1 1 1", string.Join(" ", counts.Select(c => TextOf("Cooking", c))));
		Run("wait 80");
		Assert.False(fire.activeSelf);
		Assert.Equal("0 2 0 1 0 2", string.Join(" ", counts.Select(c => TextOf("Cooking", c))));
		Run("click Cooking TakeAll");
		Assert.Equal(new[] { 2, 1, 2 }, new[] { Held.charcoal, Held.cookedMeat, Held.cleanWater });
	}

	// A save made under another saveId is not loaded; one under the same id is.
	[Theory]
	[InlineData(0, true)]
	[InlineData(1, false)]
	public void SaveOfAnotherIdIsIgnored (int otherId, bool loaded) {
		int id = Global.saveId;
		try {
			Place("Tent", "tent");
			Give("logs:7");
			Run("set Player PlayerScript thirst 500", "interact Tent");
			Global.saveId = id + otherId;
			Host.LoadLevel("Forest");
			Run("frames 1");
			Assert.Equal(loaded, Stats.thirst > 400);
			Assert.Equal(loaded ? 7 : 0, Held.logs);
		} finally {
			Global.saveId = id;
		}
	}

	// A foundation aimed off the terrain, a piece aimed at one of its own tag, or nothing within
	// reach: refused and nothing placed.
	[Theory]
	[InlineData("p", "woodfoundation", "WoodFoundation", true)]
	[InlineData("[", "woodwall", "WoodWall", true)]
	[InlineData("p", "woodfoundation", "WoodFoundation", false)]
	public void PlacementRefused (string key, string field, string tag, bool atWall) {
		if (atWall) {
			Give("woodwall:1");
			Run("key [", "frames 1", "press Interact", "wait 1.1");
			Assert.Equal(1, Placed("WoodWall"));
		} else {
			Run("move 0 50 0");
		}
		Give(field + ":1");
		int before = Placed(tag);
		Run("key " + key, "frames 1", "press Interact", "frames 2");
		Assert.Equal("You cannot build here!", Events.HUDMessage);
		Assert.Equal(before, Placed(tag));
		Assert.Equal(1, Count(field));
	}

	// A new preview hides the one before, so only the last one chosen is placed and spent.
	[Fact]
	public void OnlyTheLastPreviewIsPlaced () {
		Give("woodfoundation:1 woodwall:1");
		Run("key p", "key [", "frames 1", "press Interact", "wait 1.1");
		Assert.Equal(new[] { 1, 0 }, new[] { Held.woodfoundation, Held.woodwall });
		Assert.Equal(new[] { 0, 1 }, new[] { Placed("WoodFoundation"), Placed("WoodWall") });
	}

	// In a cave a placeable is refused with its notice and the weapon held before comes back.
	[Fact]
	public void NoBuildingInACave () {
		Global.isFullVersion = true;
		Run("interact Forest1Cave1", "frames 2");
		Assert.Equal("Cave1", Application.loadedLevelName);
		Give("campfire:1");
		Run("key i", "click Inventory openPage Weapons", "click Inventory Use Axe");
		Run("key i", "click Inventory openPage Structures", "click Inventory Use Campfire", "frames 1");
		Assert.Equal("You cannot build whilst inside a cave.", Events.HUDMessage);
		Assert.Equal(2, Player.GetComponent<vp_FPWeaponHandler>().CurrentWeaponIndex);
		Assert.False(Shown("PlaceCampfire"));
		Assert.Equal(1, Held.campfire);
		Run("key i", "click Inventory openPage Structures", "click Inventory Use Campfire", "frames 2");
		Assert.False(Shown("PlaceCampfire"));
		NoErrors();
	}

	// A cave entrance whose save fails loads nothing and leaves no loading screen up.
	[Fact]
	public void CaveEntranceWithAFailedSave () {
		Global.isFullVersion = true;
		Host.SetPersistentDataPath(Path.Combine(saveDir, "missing"));
		Run("interact Forest1Cave1", "frames 2");
		Assert.Equal("Forest", Application.loadedLevelName);
		Assert.False(Shown("LoadingScreen"));
	}

	// Using an item none of which is held does nothing and leaves the inventory open.
	[Theory]
	[InlineData("Food", "Apple")]
	[InlineData("Food", "Carrot")]
	[InlineData("Weapons", "Torch")]
	[InlineData("Structures", "Campfire")]
	public void UsingWhatIsNotHeldDoesNothing (string page, string item) {
		Run("key i", "click Inventory openPage " + page, "click Inventory Use " + item, "frames 1");
		Assert.True(Shown("Inventory"));
		Assert.All(typeof(Inventory).GetFields(), f => Assert.Equal(0, f.GetValue(Held)));
		Assert.Equal(0, Player.GetComponent<vp_FPWeaponHandler>().CurrentWeaponIndex);
		Assert.DoesNotContain(Named("Buildables").transform.Cast<Transform>(), t => t.gameObject.activeSelf);
	}

	// Back on a notice, the purchase screen or the details returns to the screen it names (none: the game).
	[Theory]
	[InlineData("cotton:5", "key i;click Inventory openPage Materials;click Inventory showDetails Thread;click ItemDetails UseItemButton;click Notification goBack", "ItemDetails")]
	[InlineData("tent:1", "key i;click Inventory openPage Structures;click Inventory Use Tent;frames 1;press Interact;interact Tent;click Notification goBack", "")]
	[InlineData("campfire:1", "key i;click Inventory openPage Structures;click Inventory Use Campfire;frames 1;press Interact;interact Campfire;click Cooking CookItem Fish;click Notification goBack", "Cooking")]
	[InlineData("", "key i;click Inventory openPage Clothing;click Inventory showDetails WaterPouch;click ItemDetails UseItemButton;click Purchase goBack", "ItemDetails")]
	[InlineData("", "interact Forest1Cave1;click Purchase goBack", "")]
	[InlineData("", "key i;click Inventory openPage Food;click Inventory showDetails Apple;click ItemDetails back", "Inventory")]
	[InlineData("workbench:1", "key i;click Inventory openPage Structures;click Inventory Use WorkBench;frames 1;press Interact;interact Workbench;click Workbench showDetails Bullets;click ItemDetails back", "Workbench")]
	public void BackReturnsToTheScreenNamed (string counts, string commands, string screen) {
		Give(counts);
		Run(commands.Split(';'));
		string[] open = Named("MainMenu").activeSelf ? Named("MainMenu").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name).ToArray() : new string[0];
		Assert.Equal(screen == "" ? new string[0] : new[] { screen }, open);
	}
}
