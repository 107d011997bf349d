using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps one scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the example's program at the title screen, which moves on to the Forest, with a
// save folder of its own, and plays it with the program's commands.
public abstract class PlayTest {
	protected readonly string saveDir = Directory.CreateTempSubdirectory().FullName;

	protected PlayTest () {
		Global.isFullVersion = false;
		Host.logs.Clear();
		Program.Start(saveDir);
	}

	protected static void Run (params string[] commands) {
		foreach (string command in commands) Program.Run(command);
	}

	protected static GameObject Player { get { return GameObject.FindGameObjectWithTag("Player"); } }
	protected static Inventory Held { get { return Player.GetComponent<InventoryScript>().inventory; } }
	protected static PlayerScript Stats { get { return Player.GetComponent<PlayerScript>(); } }
	protected static vp_FPPlayerEventHandler Events { get { return Player.GetComponent<vp_FPPlayerEventHandler>(); } }
	protected static string Status { get { return Player.GetComponentInChildren<TextMesh>().text; } }

	// An object by name, active or not.
	protected static GameObject Named (string name) {
		return Host.SceneObjects().First(go => go.name == name);
	}

	protected static string TextOf (string panel, string child) {
		return Global.getChildGameObject(Named(panel), child).GetComponent<Text>().text;
	}

	protected static bool Shown (string panel) {
		return Named(panel).activeInHierarchy;
	}

	protected static void NoErrors () {
		Assert.DoesNotContain(Host.logs, line => line.StartsWith("Error"));
	}
}
