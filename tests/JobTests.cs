/*
 * Plays the game end to end from its usual start. Each test drives the scene through command
 * strings passed to Run, such as keys, clicks on a panel's method, frames, game-time waits, moves,
 * interactions and field sets. It then checks the player's stats, held counts, shown panels, label
 * text and the objects left in the scene. Held, Stats and Events carry the game state the tests
 * read and preset. PlaceStation builds a station through the inventory menu and hands back the new
 * clone. Roll forces the result of a weather roll by reseeding Random before each frame.
 */
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test a job, played from the example's start.
public class JobTests : PlayTest {
	// Builds the item from the inventory menu and places it on the ground in front of the player.
	static GameObject PlaceStation (string itemType, string tag) {
		Run("key i", "click Inventory Use " + itemType, "frames 2", "press Interact", "wait 1.1");
		// The placed object is picked by its "(Clone)" suffix, so a scene object that already has
		// the same tag is not matched. Single fails the test if placing made no new object or more
		// than one.
		return GameObject.FindGameObjectsWithTag(tag).Single(go => go.name.EndsWith("(Clone)"));
	}

	[Fact]
	public void SurvivalLoopRaisesThirstAndHungerAndTheCapsKill () {
		Run("frames 10");
		// Ten frames must leave thirst near 1.5 (about 0.15 a frame), with hunger exactly equal to
		// it, so both rise at the same rate.
		Assert.InRange(Stats.thirst, 1.3f, 1.7f);
		Assert.Equal(Stats.thirst, Stats.hunger);
		Assert.Equal("Normal", Status);
		// Both values are pushed far past their caps. Five frames are enough for the status to
		// name both and for health to start falling, and two seconds more must kill the player.
		Run("set Player PlayerScript thirst 1000", "set Player PlayerScript hunger 1000", "frames 5");
		Assert.Equal("Starving & Dehydrated", Status);
		Assert.True(Events.Health.Get() < 1f);
		Run("wait 2");
		Assert.True(Stats.dead);
		Assert.True(Shown("GameOver"));
		Assert.False(Player.GetComponent<vp_FPInput>().enabled);
		// Death must also unequip the weapon (0) and block movement input.
		Assert.Equal(0, Player.GetComponent<InventoryScript>().getWeapon());
		Assert.True(Events.Dead.Active);
	}

	[Fact]
	public void WeatherTurnsEveryMinuteAndMusicPlaysFromAMinute () {
		AudioSource rain = Named("Rain").GetComponent<AudioSource>();
		AudioSource[] music = Named("Music").GetComponentsInChildren<AudioSource>();
		// At 59 seconds the first minute has not passed, so no music may be playing yet.
		Run("wait 59");
		Assert.DoesNotContain(music, a => a.isPlaying);
		Roll(1, "Turning on bad weather...");
		Assert.True(Named("Weather").activeSelf);
		Assert.False(Named("Sun").activeSelf);
		// Exactly one of the music sources may play once the minute passes.
		Assert.Single(music, a => a.isPlaying);
		Run("wait 1");
		Assert.True(rain.volume > 0f);
		Roll(5, "Turning off bad weather...");
		Assert.True(Named("Sun").activeSelf);
		// Weather stays active while the rain fades out. It is only checked after five more
		// seconds, when its volume must be back at 0.
		Run("wait 5");
		Assert.False(Named("Weather").activeSelf);
		Assert.Equal(0f, rain.volume);
	}

	// Runs frames, each seeded so that a weather roll (Random.Range(1, 10)) comes out as wanted,
	// until the minute's roll logs its line.
	static void Roll (int wanted, string line) {
		// Seeds are tried from 1 upward until the first Range(1, 10) draw gives the wanted value.
		// Max is left out, so the draw runs from 1 to 9.
		int seed = 0;
		do {
			Random.InitState(++seed);
		} while (Random.Range(1, 10) != wanted);
		// Earlier copies of the same log line are counted first, so only a new one ends the loop.
		int seen = Host.logs.Count(l => l == line);
		// The loop stops once the line appears, or after 3100 frames. Reseeding before every frame
		// makes the frame's first draw come out as wanted, so the roll is only forced if it is
		// that first draw.
		for (int i = 0; i < 3100 && Host.logs.Count(l => l == line) == seen; i++) {
			Random.InitState(seed);
			Run("frames 1");
		}
	}

	[Fact]
	public void DebugKeysOpenTheInventoryFillItAndStartPlacing () {
		// The debug key fills the inventory (10 logs, 20 foundations) and turns on the FPS
		// display.
		Run("key o");
		Assert.Equal(10, Held.logs);
		Assert.Equal(20, Held.woodfoundation);
		Assert.True(Object.FindObjectOfType<FPSDisplay>().enabled);
		Run("key p", "frames 2");
		Assert.True(Named("WoodFoundation").activeSelf);
		Assert.NotNull(GameObject.Find("Ghost"));
		Run("key i");
		Assert.True(Shown("Inventory"));
	}

	[Fact]
	public void InventoryMenuShowsPagesCountsAndDetails () {
		Held.logs = 7;
		Held.goldOre = 4;
		Held.goldIngot = 2;
		Held.bottles = 1;
		Run("key i", "click Inventory openPage Materials", "frames 1");
		Assert.True(Shown("MaterialsPage"));
		Assert.False(Shown("FoodPage"));
		Assert.Equal("7", TextOf("Logs", "Count"));
		Assert.Equal("2", TextOf("GoldIngot", "Count"));
		// Cooking a bottle turns the one held into clean water. Cooking fish with none held leaves
		// both fish counts at 0.
		Run("click Inventory CookItem Bottle", "click Inventory CookItem Fish");
		Assert.Equal(1, Held.cleanWater);
		Assert.Equal(new[] { 0, 0 }, new[] { Held.fish, Held.cookedFish });
		Run("click Inventory showDetails Logs");
		Assert.True(Shown("ItemDetails"));
		Assert.Equal("Logs", TextOf("ItemDetails", "itemDetailsTitle"));
		Assert.Equal("7", TextOf("ItemDetails", "itemDetailsCount"));
		Run("click ItemDetails back", "click Inventory setWeapon 2");
		Assert.Equal(2, Player.GetComponent<InventoryScript>().getWeapon());
		Assert.False(Shown("MainMenu"));
		NoErrors();
	}

	[Fact]
	public void UsingItemsFeedsHealsAndEquips () {
		Held.apples = 1;
		Held.cleanWater = 1;
		Held.bandages = 1;
		Held.gun = 1;
		// Hunger 500 must drop to about 200 after the apple, so an apple takes off 300.
		Stats.hunger = 500f;
		Stats.thirst = 300f;
		// Health 0.2 must reach 0.7 after the bandage, so a bandage adds 0.5.
		Events.Health.Set(0.2f);
		Run("key i", "click Inventory Use Apple");
		Assert.InRange(Stats.hunger, 200f, 201f);
		Assert.Equal(0, Held.apples);
		Assert.False(Shown("MainMenu"));
		Run("key i", "click Inventory Use CleanWater", "key i", "click Inventory Use Bandage", "key i", "click Inventory Use Gun");
		Assert.InRange(Stats.thirst, 0f, 1f);
		// Drinking clean water must give back one empty bottle.
		Assert.Equal(1, Held.emptybottles);
		Assert.Equal(0.7f, Events.Health.Get(), 2);
		Assert.Equal(1, Player.GetComponent<InventoryScript>().getWeapon());
		// None held: nothing happens and the menu stays open.
		Run("key i", "click Inventory Use Apple");
		Assert.True(Shown("Inventory"));
		// With no apple held, useItem reports false.
		Assert.False(Player.GetComponent<InventoryScript>().useItem("Apple"));
	}

	[Fact]
	public void ItemDetailsEatEquipAndCraft () {
		Held.apples = 2;
		Held.gun = 1;
		Held.cotton = 5;
		Run("key i", "click Inventory showDetails Apple");
		Assert.Equal("Eat", TextOf("ItemDetails", "itemDetailsButtonText"));
		Run("click ItemDetails UseItemButton");
		Assert.Equal(1, Held.apples);
		Assert.Equal("1", TextOf("ItemDetails", "itemDetailsCount"));
		Thread.Sleep(1100);
		Run("click Inventory showDetails Gun", "click ItemDetails UseItemButton");
		Assert.Equal(1, Player.GetComponent<InventoryScript>().getWeapon());
		Thread.Sleep(1100);
		Run("key i", "click Inventory showDetails Thread");
		// The requirement text reads held/needed, so Thread needs exactly the 5 cotton held, and
		// crafting it uses all of them.
		Assert.Equal("5/5 x Cotton", TextOf("ItemDetails", "itemDetailsRequiresText"));
		Run("click ItemDetails UseItemButton");
		Assert.Equal(1, Held.thread);
		Assert.Equal(0, Held.cotton);
		Assert.True(Shown("Notification"));
		Assert.Equal("Crafting Successful!", TextOf("Notification", "notificationTitle"));
		Run("click Notification goBack");
		Assert.True(Shown("ItemDetails"));
		NoErrors();
	}

	[Fact]
	public void BuildingPlacesOnTheGroundAndSnapsWallsToTheFoundation () {
		Run("key o");
		GameObject campfire = PlaceStation("Campfire", "Campfire");
		Assert.Equal(19, Held.campfire);
		// The campfire must land about two units ahead along z, and as kinematic, so it does not
		// fall or drift.
		Assert.InRange(campfire.transform.position.z, 1.5f, 2.5f);
		Assert.True(campfire.GetComponent<Rigidbody>().isKinematic);
		Assert.False(Named("PlaceCampfire").activeSelf);
		Assert.Equal(0, Player.GetComponent<InventoryScript>().getWeapon());
		// The player moves clear of the campfire, places a foundation (key p), then a wall (key
		// [). The wall must end up under the "Walls" parent, and each placement uses one of the 20
		// pieces the debug key gave.
		Run("move 0 1 -8", "key p", "frames 2", "press Interact", "wait 1.1", "key [", "frames 2", "press Interact", "wait 1.1");
		GameObject wall = GameObject.FindGameObjectsWithTag("WoodWall").Single();
		Assert.Equal("Walls", wall.transform.parent.name);
		Assert.Equal(19, Held.woodwall);
		Assert.Equal(19, Held.woodfoundation);
	}

	[Fact]
	public void CollectingTakesEveryKindAndTriggersCollectOnTouch () {
		Run("interact Log", "frames 1");
		Assert.Equal(1, Held.logs);
		Assert.Equal("You collected a Log", Events.HUDMessage);
		// Collecting one log must remove it from the scene, leaving 4 objects tagged Log.
		Assert.Equal(4, GameObject.FindGameObjectsWithTag("Log").Length);
		Run("interact Cotton", "interact Stone", "interact IronOre", "interact PickAxe");
		// A single cotton pickup gives 3.
		Assert.Equal(3, Held.cotton);
		Assert.Equal(1, Held.rocks);
		Assert.Equal(1, Held.ironOre);
		Assert.Equal(3, Player.GetComponent<InventoryScript>().getWeapon());
		// The chest is opened twice but must give only one gun, and the gun is equipped (weapon 1)
		// in place of the pickaxe (weapon 3).
		Run("interact Chest", "interact Chest");
		Assert.Equal(1, Held.gun);
		Assert.Equal(1, Player.GetComponent<InventoryScript>().getWeapon());
		Run("interact Book1");
		Assert.True(Shown("Book1"));
		// Moving onto the berries collects them by touch, with no interaction command.
		Run("move -20 1 40", "frames 1");
		Assert.Equal(1, Held.berries);
		NoErrors();
	}

	[Fact]
	public void CampfireBurnsLogsCooksAndGivesBack () {
		Run("key o");
		Held.rawMeat = 1;
		Held.bottles = 1;
		PlaceStation("Campfire", "Campfire");
		Run("interact Campfire");
		Assert.True(Shown("Cooking"));
		Run("click Cooking AddLog", "click Cooking AddItem RawMeat", "click Cooking CookItem Bottle", "click Cooking CookItem Fish");
		// Adding a log takes it from the 10 the debug key gave, leaving 9.
		Assert.Equal(9, Held.logs);
		Assert.Equal(new[] { 0, 0 }, new[] { Held.fish, Held.cookedFish });
		Assert.Equal("1", TextOf("Cooking", "logCount"));
		Run("wait 40");
		Assert.Equal("1", TextOf("Cooking", "charcoalCount"));
		Assert.Equal("1", TextOf("Cooking", "cookedMeatCount"));
		Run("click Cooking TakeAll");
		// The fire shows one cooked meat and one charcoal, so TakeAll adds 1 to each held count,
		// giving 11.
		Assert.Equal(11, Held.cookedMeat);
		Assert.Equal(11, Held.charcoal);
		Assert.Equal(11, Held.cleanWater);
		NoErrors();
	}

	[Fact]
	public void FurnaceSmeltsOreIntoIngots () {
		Run("key o");
		Held.ironOre = 4;
		Held.silverOre = 0;
		Held.goldOre = 0;
		PlaceStation("Furnace", "Furnace");
		Run("interact Furnace", "click Furness AddAll");
		// AddAll must move all 4 ore into the furnace at once. Ingots only appear after 80 seconds
		// of smelting.
		Assert.Equal(0, Held.ironOre);
		Run("wait 80", "click Furness TakeAll");
		Assert.Equal(12, Held.ironIngot);
	}

	[Fact]
	public void GrindstoneGrindsOreIntoIngots () {
		Held.grindstone = 1;
		Held.goldOre = 2;
		PlaceStation("Grindstone", "Grindstone");
		Run("interact Grindstone", "click Grindstone AddAll", "wait 40", "click Grindstone TakeAll");
		// Two gold ore give one ingot.
		Assert.Equal(1, Held.goldIngot);
		Assert.Equal(0, Held.goldOre);
	}

	[Fact]
	public void WorkbenchBuildsIngotsAndCraftsBullets () {
		Held.workbench = 1;
		Held.silverOre = 5;
		PlaceStation("WorkBench", "Workbench");
		Run("interact Workbench", "click Workbench AddAll", "wait 80", "click Workbench TakeAll");
		// Five silver ore give two ingots.
		Assert.Equal(2, Held.silverIngot);
		Held.ironIngot = 2;
		Run("interact Workbench", "click Workbench showDetails Bullets");
		Assert.Equal("Craft", TextOf("ItemDetails", "itemDetailsButtonText"));
		Run("click ItemDetails UseItemButton");
		// Crafting bullets uses both iron ingots and must give 15 bullets.
		Assert.Equal(15, Held.bullets);
		Assert.Equal(0, Held.ironIngot);
		NoErrors();
	}

	[Fact]
	public void TentSavesAndTheForestLoadsItBack () {
		Run("key o");
		PlaceStation("Campfire", "Campfire");
		// Two logs go in and 40 seconds pass, so the campfire holds one log and one charcoal when
		// the game is saved.
		Run("interact Campfire", "click Cooking AddLog", "click Cooking AddLog", "wait 40");
		Run("move -8 1 -4");
		PlaceStation("Tent", "Tent");
		Stats.hunger = 123f;
		Events.Health.Set(0.5f);
		Run("interact Tent");
		// Interacting with the tent must write save.xml into the test's save folder.
		Assert.True(File.Exists(Path.Combine(saveDir, "save.xml")));
		Assert.Equal("Game Saved!", TextOf("Notification", "notificationTitle"));
		// Reloading the level must restore hunger, health and position from the save, along with
		// the tent and the campfire with its contents. Logs read 8 because 10 minus the 2 added to
		// the fire were held when saving.
		Host.LoadLevel("Forest");
		Run("frames 2");
		Assert.InRange(Stats.hunger, 123f, 124f);
		Assert.Equal(0.5f, Events.Health.Get(), 2);
		Assert.Equal(-8f, Player.transform.position.x, 1);
		Assert.Single(GameObject.FindGameObjectsWithTag("Tent"));
		Assert.Equal(8, Held.logs);
		GameObject campfire = GameObject.FindGameObjectsWithTag("Campfire").Single();
		Assert.Equal(1, campfire.GetComponent<CampfireScript>().getInventory().logs);
		Assert.Equal(1, campfire.GetComponent<CampfireScript>().getInventory().charcoal);
		NoErrors();
	}

	[Fact]
	public void TitleScreenMovesOnToTheForest () {
		Host.LoadLevel("TitleScreen");
		Run("frames 2");
		Assert.Equal("TitleScreen", Application.loadedLevelName);
		// The title screen must move on to the forest by itself after about three seconds.
		Run("wait 3", "frames 1");
		Assert.Equal("Forest", Application.loadedLevelName);
		Assert.NotNull(GameObject.FindGameObjectWithTag("Terrain"));
		NoErrors();
	}

	[Fact]
	public void NotificationsShowAndGoBackWhereTheyWereOpened () {
		Run("interact Forest1Cave1");
		Assert.True(Shown("Purchase"));
		Assert.Equal("Not Available In Free Version", TextOf("Purchase", "title"));
		// Going back from the purchase panel must keep the forest loaded and not open the main
		// menu.
		Run("frames 5", "click Purchase goBack");
		Assert.Equal("Forest", Application.loadedLevelName);
		Assert.False(Shown("MainMenu"));
		Run("key o");
		PlaceStation("Tent", "Tent");
		Run("interact Tent");
		Assert.True(Shown("Notification"));
		Run("click Notification goBack");
		Assert.False(Shown("MainMenu"));
	}

	[Fact]
	public void PauseOverlayTogglesWithTheTouchCanvas () {
		Run("key i", "frames 1");
		// Opening the inventory must draw the pause overlay and hide the touch controls' canvas.
		Assert.Contains("Game Paused", Host.guiLabels);
		Assert.Contains("Resume Game", Host.guiLabels);
		Assert.False(Named("MobileSingleStickControl").GetComponent<Canvas>().enabled);
		Assert.False(Object.FindObjectOfType<CraftingScript>().showCraftingGUI);
		// The resume button is pressed through the immediate-mode GUI by its label. Afterwards no
		// labels may be drawn and the touch canvas must be back.
		Run("gui Resume Game", "frames 1");
		Assert.Empty(Host.guiLabels);
		Assert.True(Named("MobileSingleStickControl").GetComponent<Canvas>().enabled);
	}

	[Fact]
	public void SpawnerRespawnsEnemiesEveryMinute () {
		GameObject wolf = GameObject.FindGameObjectsWithTag("WolfEnemy").Single();
		// The player moves next to the wolf first, and the interaction kills and harvests it,
		// giving one raw meat and one hide.
		Run("move 40 1 40", "interact WolfEnemy", "frames 1");
		Assert.Equal(1, Held.rawMeat);
		Assert.Equal(1, Held.hide);
		Assert.Empty(GameObject.FindGameObjectsWithTag("WolfEnemy"));
		// After a minute the spawner must have brought back exactly one wolf.
		Run("wait 60");
		Assert.Single(GameObject.FindGameObjectsWithTag("WolfEnemy"));
	}

	[Fact]
	public void EnemiesWalkToWaypointsAndIdleOnArrival () {
		GameObject wolf = GameObject.FindGameObjectsWithTag("WolfEnemy").Single();
		Vector3 start = wolf.transform.position;
		Animator animator = wolf.GetComponent<Animator>();
		NavMeshAgent agent = wolf.GetComponent<NavMeshAgent>();
		Run("wait 2.1");
		Assert.Equal(1f, animator.GetFloat("Walk"));
		// The wolf's line renderer must show its current destination as the line's second point.
		Assert.Equal(agent.destination, wolf.GetComponent<LineRenderer>().GetPosition(1));
		Run("wait 10");
		Assert.Equal(0f, animator.GetFloat("Walk"));
		// After ten more seconds the wolf must have stopped walking within 3 units of its
		// destination, having moved from its start.
		Assert.True(Vector3.Distance(wolf.transform.position, agent.destination) < 3f);
		Assert.True(Vector3.Distance(wolf.transform.position, start) > 0f);
	}

	[Fact]
	public void WayPointGeneratorMakesPointsRoundIt () {
		WayPointGenerator generator = Object.FindObjectOfType<WayPointGenerator>();
		// The generator holds one waypoint more than numberOfWayPoints, and every waypoint lies
		// within spawnradius of it.
		Assert.Equal(generator.numberOfWayPoints + 1, generator.waypoints.Count);
		Assert.All(generator.waypoints, p => Assert.True(Vector3.Distance(p, generator.transform.position) <= generator.spawnradius));
	}

	[Fact]
	public void NpcDiesAtZeroHealth () {
		GameObject npc = Named("NPC");
		Rigidbody body = npc.GetComponent<Rigidbody>();
		AudioSource sound = npc.GetComponent<AudioSource>();
		Run("set NPC NPCController health 0");
		// At zero health the NPC is not removed at once: physics takes over, a force of (1, 1, 1)
		// is applied and its sound plays.
		Assert.False(npc == null);
		Assert.False(body.isKinematic);
		Assert.Equal(new Vector3(1, 1, 1), body.force);
		Assert.True(sound.isPlaying);
		Run("wait " + sound.clip.length);
		// Once the sound's clip length has passed, the NPC must be destroyed, which the engine's
		// null test reports as null.
		Assert.True(npc == null);
	}

	[Fact]
	public void GroupsParentObjectsAndCleanUpWithThem () {
		qb_Group group = Object.FindObjectOfType<qb_Group>();
		GameObject block = new GameObject("Loose");
		// Adding an object to the group parents it to the group.
		group.AddObject(block);
		Assert.Equal(group.transform, block.transform.parent);
		// Cleaning up must destroy the group together with the objects it holds.
		Run("click Group CleanUp");
		Assert.True(group == null);
		Assert.True(block == null);
	}
}
