/*
 * Builds each level's scene graph in code. Build makes fresh blank art, then builds either the
 * title screen's loader alone or the shared prefabs, player, HUD and menus. It stops there for
 * "Cave1" and goes on to the forest for any other name. Every helper goes through Make and At, and
 * those that add art or placers read the static sprite, material, clip and player fields, so Build
 * must set those before calling them. Objects are wired by assigning components' public fields, or
 * by reflection in Texts, and names and tags matter because the host finds objects by them.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The levels, built in code as the engine would load their scenes: objects, tags, names, components
// and the fields that wire them. No behaviour of its own. The art is blank: an empty sprite, one
// material and a silent clip of a few seconds.
public static class Level {
	/// <summary>
	/// Blank art shared by every picture, sound and piece of one build.
	/// </summary>
	static Sprite sprite;
	static Material material;
	static AudioClip clip;
	/// <summary>
	/// Read by Placer, so it must be set before the first placer is made.
	/// </summary>
	static GameObject player;

	// The level loader: "TitleScreen", "Forest" or "Cave1".
	public static void Build (string name) {
		// These three must exist before any helper runs, because Picture, Sound and Piece read
		// them; each call to Build replaces them.
		sprite = new Sprite();
		material = new Material();
		clip = new AudioClip();
		clip.length = 3f;
		if (name == "TitleScreen") {
			Loading();
			return;
		}

		// Prefab assets: what the placers build and a save brings back, tagged as vp_Collect and SaveLoad expect.
		GameObject campfire = Piece("Campfire", 1, 0.5f, 1, true);
		campfire.AddComponent<CampfireScript>().fire = Fire(campfire);
		GameObject furnace = Piece("Furnace", 1, 1.5f, 1, true);
		furnace.AddComponent<FurnessScript>().fire = Fire(furnace);
		GameObject grindstone = Piece("Grindstone", 1, 1, 1, true);
		grindstone.AddComponent<GrindstoneScript>().fire = Fire(grindstone);
		GameObject workbench = Piece("Workbench", 2, 1, 1, true);
		workbench.AddComponent<WorkbenchScript>().fire = Fire(workbench);
		// The tent gets no script of its own, only the vp_Collect that used adds.
		GameObject tent = Piece("Tent", 2, 2, 2, true);
		// A prefab can't point into the scene, so the mattress carries its own exploder.
		GameObject mattress = Piece("Mattress", 2, 0.3f, 1, true);
		mattress.GetComponent<vp_Collect>().exploder = Make("Exploder", mattress.transform).AddComponent<Exploder.ExploderObject>();
		GameObject woodFoundation = Foundation("WoodFoundation");
		GameObject woodWall = Piece("WoodWall", 4, 2, 0.2f);
		GameObject woodRoof = Piece("WoodRoof", 4, 0.2f, 4);
		GameObject woodDoorFrame = Piece("WoodDoorFrame", 4, 2, 0.2f);
		GameObject brickFoundation = Foundation("BrickFoundation");
		GameObject brickWall = Piece("BrickWall", 4, 2, 0.2f);
		GameObject brickRoof = Piece("BrickRoof", 4, 0.2f, 4);
		GameObject brickDoorFrame = Piece("BrickDoorFrame", 4, 2, 0.2f);

		// The player: its eye looks down ahead, so the building ray meets the ground 2 units in front.
		player = At(Make("Player", null, "Player"), 0, 1, 0);
		player.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
		player.AddComponent<vp_FPPlayerEventHandler>();
		player.AddComponent<vp_FPWeaponHandler>();
		player.AddComponent<vp_FPInput>();
		vp_FPController controller = player.AddComponent<vp_FPController>();
		PlayerScript ps = player.AddComponent<PlayerScript>();
		InventoryScript inv = player.AddComponent<InventoryScript>();
		// InventoryScript is told its player object here.
		inv.Player = player;
		GameObject eye = At(Make("Camera", player.transform), 0, 0.7f, 0);
		eye.transform.localRotation = Quaternion.Euler(40, 0, 0);
		eye.AddComponent<Camera>();
		eye.AddComponent<vp_FPCamera>();
		// Both effects start disabled, so nothing shows until something turns one on.
		foreach (string effect in new[] { "Injured", "Drowning" }) {
			Effect e = eye.AddComponent<Effect>();
			e.name = effect;
			e.enabled = false;
		}
		GameObject bank = Make("SoundBank", player.transform);
		bank.AddComponent<SoundBankScript>();
		// Each source is named and tagged with the same word, the tag callers pass to
		// PlaySoundWithTag, such as "Cook" and "Boil" from CampfireScript.
		foreach (string s in new[] { "Pickup", "OpenChest", "Cook", "Boil", "MetalClank", "Grind", "Build", "Craft", "Hurt", "Eat", "EatApple", "Drink", "GunWield" }) {
			Sound(s, bank.transform, s);
		}
		// A TextMesh rather than a UI Text; the host's show command prints both kinds.
		ps.statusTextGO = Make("Status", player.transform);
		ps.statusTextGO.AddComponent<TextMesh>();
		// Every placer sits in the player's "Buildables" holder, which cancelBuild empties. Foundations
		// snap to nothing, so away from a snap point they need the terrain.
		Transform buildables = Make("Buildables", player.transform, "Buildables").transform;
		// Wood placers are named after their prefabs and brick ones carry a "Place" prefix;
		// stations pass no snap tag and keep the empty default.
		inv.buildableWoodFoundation = Placer("WoodFoundation", buildables, woodFoundation, "FoundationSnap");
		inv.buildableWoodWall = Placer("WoodWall", buildables, woodWall, "WallSnap");
		inv.buildableWoodRoof = Placer("WoodRoof", buildables, woodRoof, "Roof");
		inv.buildableWoodDoorFrame = Placer("WoodDoorFrame", buildables, woodDoorFrame, "WallSnap");
		inv.buildableCampfire = Placer("PlaceCampfire", buildables, campfire);
		inv.buildableMattress = Placer("PlaceMattress", buildables, mattress);
		inv.buildableTent = Placer("PlaceTent", buildables, tent);
		inv.buildableWorkbench = Placer("PlaceWorkbench", buildables, workbench);
		inv.buildableFurnace = Placer("PlaceFurnace", buildables, furnace);
		inv.buildableGrindstone = Placer("PlaceGrindstone", buildables, grindstone);
		inv.buildableBrickFoundation = Placer("PlaceBrickFoundation", buildables, brickFoundation, "FoundationSnap");
		inv.buildableBrickWall = Placer("PlaceBrickWall", buildables, brickWall, "WallSnap");
		inv.buildableBrickRoof = Placer("PlaceBrickRoof", buildables, brickRoof, "Roof");
		inv.buildableBrickDoorFrame = Placer("PlaceBrickDoorFrame", buildables, brickDoorFrame, "WallSnap");
		// PlayerScript gets the very objects the placers hold.
		ps.campfirePrefab = campfire;
		ps.tentPrefab = tent;
		ps.furnacePrefab = furnace;
		ps.grindstonePrefab = grindstone;
		ps.workbenchPrefab = workbench;
		ps.mattressPrefab = mattress;
		ps.brickwallPrefab = brickWall;
		ps.brickfoundationPrefab = brickFoundation;
		ps.brickroofPrefab = brickRoof;
		ps.woodfoundationPrefab = woodFoundation;
		ps.woodwallPrefab = woodWall;
		ps.woodroofPrefab = woodRoof;
		ps.wooddoorframePrefab = woodDoorFrame;

		// HUD, music, weather and the loading screens.
		Transform hud = Make("HUD").transform;
		// Each call returns the slider and sets the fill image through out, so both PlayerScript
		// fields are filled at once.
		ps.thirstSlider = Bar("Thirst", hud, out ps.thirstFill);
		ps.hungerSlider = Bar("Hunger", hud, out ps.hungerFill);
		ps.oxygenSlider = Bar("Oxygen", hud, out ps.oxygenFill);
		// Only the parent carries the "Music" tag; the three tracks under it are untagged.
		Transform music = Make("Music", null, "Music").transform;
		for (int i = 1; i <= 3; i++) {
			Sound("Track" + i, music);
		}
		// A root-level source, found by its "HeartBeat" tag.
		Sound("HeartBeat", null, "HeartBeat");
		ps.weatherEffects = Make("Weather");
		// Rain and wind start silent, under a weather object that is itself deactivated.
		Sound("Rain", ps.weatherEffects.transform).volume = 0f;
		Sound("Wind", ps.weatherEffects.transform).volume = 0f;
		ps.weatherEffects.SetActive(false);
		ps.sun = Make("Sun");
		// The same loader the title screen builds alone, kept on PlayerScript.
		ps.loading = Loading();
		// Starts hidden; both the cave's exit and the forest's cave entrance are given this
		// object.
		GameObject screen = Make("LoadingScreen");
		Label("Text", screen.transform, "Loading...");
		screen.SetActive(false);
		// The frame counter exists but starts disabled.
		Make("FPSDisplay").AddComponent<FPSDisplay>().enabled = false;
		Make("MobileSingleStickControl").AddComponent<Canvas>();
		CraftingScript crafting = Make("Crafting").AddComponent<CraftingScript>();
		Make("PauseMenu", crafting.transform).AddComponent<MenuScript>();

		// The menus: one panel at a time under the main menu, all hidden at the start.
		GameObject ui = Make("UI", null, "UI");
		GameObject menu = Make("MainMenu", ui.transform);
		MenuManager manager = ui.AddComponent<MenuManager>();
		manager.menuManager = menu;
		MainMenuScript mm = menu.AddComponent<MainMenuScript>();
		ps.mainMenu = menu;
		// PlayerScript and InventoryScript both hold the main menu object, not its script.
		inv.mainMenu = menu;
		Transform m = menu.transform;

		mm.inventory = Make("Inventory", m);
		InventoryMenuScript im = mm.inventory.AddComponent<InventoryMenuScript>();
		im.player = controller;
		im.mainMenuScript = manager;
		// One row per item, in the order given; Row decides which rows get a count.
		im.foodPage = Page("FoodPage", mm.inventory, "Apple", "Banana", "Mushroom", "Berries", "EmptyBottle", "DirtyWater", "CleanWater", "RawMeat", "CookedMeat", "Fish", "Crab");
		im.weaponsPage = Page("WeaponsPage", mm.inventory, "Bullets", "Gun", "Axe", "PickAxe", "Torch");
		im.medicalPage = Page("MedicalPage", mm.inventory, "Bandage");
		im.structuresPage = Page("StructuresPage", mm.inventory, "Campfire", "Furnace", "Grindstone", "WorkBench", "Tent", "Mattress",
			"BrickFoundation", "BrickWall", "BrickRoof", "BrickDoorFrame", "WoodFoundation", "WoodWall", "WoodRoof", "WoodDoorFrame");
		im.materialsPage = Page("MaterialsPage", mm.inventory, "Logs", "Rocks", "IronOre", "SilverOre", "GoldOre", "IronIngot", "SilverIngot", "GoldIngot",
			"Hide", "Cotton", "Thread", "Cloth", "Charcoal", "Sulphur", "Clay", "Rope", "CookingPot");
		im.clothingPage = Page("ClothingPage", mm.inventory, "WaterPouch");
		// Transform.Find with a bare name searches only direct children, which is where Row puts
		// each row.
		im.gun = im.weaponsPage.transform.Find("Gun").gameObject;
		// CookItem("Log") feeds the campfire in this field, so the row carries one.
		im.campfire = im.structuresPage.transform.Find("Campfire").gameObject;
		im.campfire.AddComponent<CampfireScript>();

		mm.notification = Make("Notification", m);
		NotificationScript ns = mm.notification.AddComponent<NotificationScript>();
		ns.mainMenu = mm;
		// Texts fills the unset Text fields; PurchaseScript, for one, gets children named "title"
		// and "content", while its script and string fields are skipped.
		Texts(ns);
		mm.purchase = Make("Purchase", m);
		PurchaseScript pu = mm.purchase.AddComponent<PurchaseScript>();
		pu.mainMenu = mm;
		Texts(pu);

		mm.itemDetails = Make("ItemDetails", m);
		ItemDetailsScript ids = mm.itemDetails.AddComponent<ItemDetailsScript>();
		ids.button = Make("Button", mm.itemDetails.transform);
		ids.button.AddComponent<Button>();
		// Set before Texts runs, so Texts finds this field filled and adds no second label for it.
		ids.itemDetailsButtonText = Label("itemDetailsButtonText", ids.button.transform);
		ids.itemDetailsImage = Picture("itemDetailsImage", mm.itemDetails.transform);
		Texts(ids);
		ids.inventory = inv;
		ids.crafting = crafting;
		ids.playerScript = ps;
		ids.purchase = mm.purchase;
		ids.notification = mm.notification;

		mm.cooking = Make("Cooking", m);
		CampfireMenuScript cm = mm.cooking.AddComponent<CampfireMenuScript>();
		cm.mainMenuScript = manager;
		cm.notification = mm.notification;
		cm.player = controller;
		Texts(cm);
		mm.workbench = Make("Workbench", m);
		mm.workbench.AddComponent<WorkbenchMenuScript>();
		// The workbench panel's two rows, each with an ItemImage picture and no count.
		Picture("ItemImage", Make("Bullets", mm.workbench.transform).transform);
		Picture("ItemImage", Make("Gun", mm.workbench.transform).transform);
		mm.grindstone = Make("Grindstone", m);
		mm.grindstone.AddComponent<GrindstoneMenuScript>();
		mm.furness = Make("Furness", m);
		mm.furness.AddComponent<FurnessMenuScript>();
		mm.gameOver = Make("GameOver", m);
		Label("Title", mm.gameOver.transform, "Game Over");
		// showBook(1) to showBook(5) reach indices 0 to 4.
		mm.books = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			mm.books[i] = Make("Book" + (i + 1), m);
			Label("Text", mm.books[i].transform, "Book " + (i + 1));
		}
		// Hides every child panel of the menu, books included, before the menu itself is hidden.
		foreach (Transform panel in m) {
			panel.gameObject.SetActive(false);
		}
		menu.SetActive(false);

		// Only an exact "Cave1" stops here; any name other than it and "TitleScreen" goes on to
		// build the forest.
		if (name == "Cave1") {
			Collect("Cave1Exit1", 0, 1, -6).loadingScreen = screen;
			return;
		}

		// The forest: ground, things to collect and use, animals and the rest of the world.
		At(Make("Terrain", null, "Terrain"), 0, -0.5f, 0).AddComponent<BoxCollider>().size = new Vector3(200, 1, 200);
		string[] resources = { "Log", "Stone", "Bottle", "Sulphur", "IronOre", "GoldOre", "SilverOre", "Apple", "Banana", "Mushroom", "Fish", "Crab", "Rope", "Berries", "Cotton" };
		// Fifteen types, five of each: type t lies along z = -4 - 2t with x at 6, 8, 10, 12 and
		// 14; "Stone" (t = 1) is at z -6 and "Cotton" (t = 14) at z -32.
		for (int t = 0; t < resources.Length; t++) {
			for (int j = 0; j < 5; j++) {
				Collect(resources[t], 6 + 2 * j, 0.5f, -4 - 2 * t);
			}
		}
		// Chest, book, gun and pickaxe stand in a column at x -6, 2 apart.
		Collect("Chest", -6, 0.5f, -4).gameObject.AddComponent<Animator>();
		Collect("Book1", -6, 0.5f, -6);
		Collect("Gun", -6, 0.5f, -8);
		Collect("PickAxe", -6, 0.5f, -10);
		// The cave entrance carries the loading screen, as the cave's exit does.
		Collect("Forest1Cave1", -30, 1, -30).loadingScreen = screen;
		// Walked into rather than used.
		vp_Collect berries = Collect("Berries", -20, 1, 40);
		berries.InteractType = vp_Interactable.vp_InteractType.Trigger;
		// A trigger box 2 units on each side around (-20, 1, 40).
		BoxCollider zone = berries.gameObject.AddComponent<BoxCollider>();
		zone.size = new Vector3(2, 2, 2);
		zone.isTrigger = true;
		Make("Exploder").AddComponent<Exploder.ExploderObject>();

		// The wolf is a prefab given to the spawner, which stands with its waypoint object at (40,
		// 0, 40).
		GameObject wolf = Make("Wolf");
		Host.MarkAsset(wolf);
		wolf.AddComponent<NavigationScript>();
		wolf.AddComponent<NavMeshAgent>();
		wolf.AddComponent<Animator>();
		wolf.AddComponent<Rigidbody>();
		wolf.AddComponent<LineRenderer>();
		wolf.AddComponent<NPCController>();
		wolf.AddComponent<AudioSource>().clip = clip;
		wolf.AddComponent<vp_Collect>();
		GameObject waypoints = At(Make("WayPoints"), 40, 0, 40);
		waypoints.AddComponent<WayPointGenerator>();
		EnemySpawner spawner = At(Make("WolfSpawner"), 40, 0, 40).AddComponent<EnemySpawner>();
		spawner.name = "Wolf";
		spawner.enemyPrefab = wolf;
		spawner.wayPointGenerator = waypoints;
		// The NPC and the group are plain scene objects at (-40, 0, 40) and (-40, 0, -40).
		GameObject npc = At(Make("NPC"), -40, 0, 40);
		npc.AddComponent<NPCController>();
		npc.AddComponent<Rigidbody>();
		npc.AddComponent<AudioSource>().clip = clip;
		GameObject group = At(Make("Group"), -40, 0, -40);
		group.AddComponent<qb_Group>();
		Make("Block", group.transform).AddComponent<qb_Object>();
	}

	/// <summary>
	/// Every object goes through here: a null parent leaves it at the root, and without a tag
	/// argument its tag is not touched.
	/// </summary>
	static GameObject Make (string name, Transform parent = null, string tag = null) {
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent);
		if (tag != null) {
			go.tag = tag;
		}
		return go;
	}

	/// <summary>
	/// Sets the local position, which for a root object is also its world position, and returns the
	/// object for chaining.
	/// </summary>
	static GameObject At (GameObject go, float x, float y, float z) {
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// A Text child with the given wording, empty by default.
	/// </summary>
	static Text Label (string name, Transform parent, string text = "") {
		Text t = Make(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	// Gives every unset public Text field of the script a Text child named after the field.
	static void Texts (Component script) {
		foreach (FieldInfo f in script.GetType().GetFields()) {
			// GetFields with no flags lists public fields; a field that already holds a Text is
			// left alone, so hand-wired labels are not duplicated, and each new label becomes a
			// child of the script's object.
			if (f.FieldType == typeof(Text) && f.GetValue(script) == null) {
				f.SetValue(script, Label(f.Name, script.transform));
			}
		}
	}

	/// <summary>
	/// Every picture shows the one blank sprite of this build.
	/// </summary>
	static Image Picture (string name, Transform parent) {
		Image i = Make(name, parent).AddComponent<Image>();
		i.sprite = sprite;
		return i;
	}

	/// <summary>
	/// An AudioSource on its own named object, playing the shared silent clip.
	/// </summary>
	static AudioSource Sound (string name, Transform parent, string tag = null) {
		AudioSource a = Make(name, parent, tag).AddComponent<AudioSource>();
		a.clip = clip;
		return a;
	}

	static Slider Bar (string name, Transform hud, out Image fill) {
		// The object takes a "Slider" suffix, so "Thirst" becomes "ThirstSlider" with a "Fill"
		// picture child.
		GameObject go = Make(name + "Slider", hud);
		fill = Picture("Fill", go.transform);
		return go.AddComponent<Slider>();
	}

	// The rows InventoryMenuScript.Update gives no count.
	static readonly string[] uncounted = { "Banana", "Fish", "Crab", "Gun", "Axe", "PickAxe", "Torch", "Grindstone", "Rope", "CookingPot", "WaterPouch" };

	// An inventory row: named by its item type, with a picture and, where the menu fills one, a count.
	static void Row (string item, Transform parent) {
		Transform row = Make(item, parent).transform;
		// IndexOf returns -1 when the item is absent, so "Apple" gets a "Count" label reading 0
		// and an ItemImage, while "Banana" gets only the picture.
		if (System.Array.IndexOf(uncounted, item) < 0) {
			Label("Count", row, "0");
		}
		Picture("ItemImage", row);
	}

	static GameObject Page (string name, GameObject inventory, params string[] items) {
		// The page is parented to the inventory panel and holds the rows directly.
		GameObject page = Make(name, inventory.transform);
		foreach (string item in items) {
			Row(item, page.transform);
		}
		return page;
	}

	static vp_Collect Collect (string tag, float x, float y, float z) {
		// Named and tagged alike; the host's interact command looks targets up by this tag.
		return At(Make(tag, null, tag), x, y, z).AddComponent<vp_Collect>();
	}

	// A prefab asset tagged with its own name; a station or tent is also used through vp_Collect.
	static GameObject Piece (string name, float x, float y, float z, bool used = false) {
		GameObject go = Make(name, null, name);
		Host.MarkAsset(go);
		// x, y and z size the box collider, not a position, so every piece starts at the origin.
		go.AddComponent<BoxCollider>().size = new Vector3(x, y, z);
		go.AddComponent<Rigidbody>();
		go.AddComponent<Renderer>().material = material;
		if (used) {
			go.AddComponent<vp_Collect>();
		}
		return go;
	}

	static GameObject Fire (GameObject station) {
		// A station script switches this child on while burning; CampfireScript's addLog shows it,
		// and burn hides it with the last log.
		GameObject fire = Make("fire", station.transform);
		fire.SetActive(false);
		return fire;
	}

	// A foundation with a "Walls" child of snap points: four for walls and one for the roof.
	static GameObject Foundation (string name) {
		// Worked fit: the foundation is 0.2 thick, so its top is 0.1 above its centre; a wall 2
		// high centred 1 above that sits at y 1.1, and the roof snap at 2.2 rests on the walls'
		// top at 2.1 plus half its own 0.2.
		GameObject f = Piece(name, 4, 0.2f, 4);
		Transform walls = Make("Walls", f.transform, "Walls").transform;
		// Walls at ±1.9 that are 0.2 thick reach out to 2.0, the foundation's half-width.
		Snap("WallSnap", walls, 0, 1.1f, 1.9f, 3.8f, 2, 0.2f);
		Snap("WallSnap", walls, 0, 1.1f, -1.9f, 3.8f, 2, 0.2f);
		Snap("WallSnap", walls, 1.9f, 1.1f, 0, 0.2f, 2, 3.8f);
		Snap("WallSnap", walls, -1.9f, 1.1f, 0, 0.2f, 2, 3.8f);
		Snap("Roof", walls, 0, 2.2f, 0, 4, 0.2f, 4);
		return f;
	}

	// A snap point: a collider whose renderer shows only while a piece is aimed at it.
	static void Snap (string name, Transform walls, float x, float y, float z, float sx, float sy, float sz) {
		// Positions are local to the Walls holder, so the snap points move with the foundation.
		GameObject s = At(Make(name, walls), x, y, z);
		s.AddComponent<BoxCollider>().size = new Vector3(sx, sy, sz);
		s.AddComponent<Renderer>().enabled = false;
	}

	/// <summary>
	/// builtTag copies the prefab's tag, which Piece set to its name, so the campfire placer builds
	/// with tag "Campfire".
	/// </summary>
	static GameObject Placer (string name, Transform parent, GameObject prefab, string snapToTag = "") {
		GameObject go = Make(name, parent);
		PlaceObjectScript p = go.AddComponent<PlaceObjectScript>();
		p.player = player;
		p.objectToBuild = prefab;
		p.ghostMaterial = material;
		p.builtTag = prefab.tag;
		p.snapToTag = snapToTag;
		go.SetActive(false);
		return go;
	}

	static GameObject Loading () {
		// On the title screen this object is the whole scene; LoadingScript's text label is wired
		// here.
		GameObject go = Make("Loading");
		go.AddComponent<LoadingScript>().loadingText = Label("loadingText", go.transform);
		return go;
	}
}
