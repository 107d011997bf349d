using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The host: starts at the title screen and hands each line of standard input to the game as the
// player's keys, clicks and edits, running at least one frame for each.
public static class Program {
	const string Usage = "commands: key K | press B | gui LABEL | click OBJECT METHOD [ARG] | interact TAG | move X Y Z"
		+ " | set OBJECT COMPONENT FIELD VALUE | get OBJECT COMPONENT MEMBER | wait SECONDS | frames N | show [OBJECT]";

	public static void Main () {
		Start(Environment.GetEnvironmentVariable("SAVE_DIR") ?? Directory.GetCurrentDirectory());
		string line;
		while ((line = Console.ReadLine()) != null) {
			line = line.Trim();
			if (line == "" || line.StartsWith("#")) {
				continue;
			}
			Console.WriteLine("> " + line);
			try {
				Run(line);
			} catch (Exception e) {
				Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + Usage);
			}
		}
	}

	// Starts at the title screen, with the save in saveDir.
	public static void Start (string saveDir) {
		Host.levelLoader = Level.Build;
		Host.SetPersistentDataPath(saveDir);
		Host.LoadLevel("TitleScreen");
		// The title screen moves on to the forest after its timer; the forest starts in the frame after.
		while (Application.loadedLevelName == "TitleScreen") {
			Host.Step();
		}
		Host.Step();
	}

	// One command, as typed.
	public static void Run (string line) {
		string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		switch (a[0]) {
		case "key":
			Host.PressKey(a[1]);
			break;
		case "press":
			Host.PressButton(a[1]);
			break;
		case "gui":
			Host.ClickGUI(line.Substring(3).Trim());
			break;
		// A click or a use comes in a frame, after the scripts that just woke have started.
		case "click":
			Host.Step();
			string arg = string.Join(" ", a.Skip(3));
			int n;
			Find(a[1]).SendMessage(a[2], arg == "" ? null : int.TryParse(arg, out n) ? (object)n : arg);
			return;
		case "interact":
			Host.Step();
			GameObject target = GameObject.FindGameObjectsWithTag(a[1]).Where(go => go.GetComponent<vp_Interactable>() != null)
				.OrderBy(go => Vector3.Distance(go.transform.position, player.transform.position)).FirstOrDefault();
			if (target == null) {
				Console.WriteLine("nothing tagged " + a[1]);
			} else {
				target.GetComponent<vp_Interactable>().TryInteract(player.GetComponent<vp_FPPlayerEventHandler>());
			}
			return;
		case "move":
			player.transform.position = new Vector3(F(a[1]), F(a[2]), F(a[3]));
			break;
		case "set":
			Component c = Part(a[1], a[2]);
			FieldInfo f = c.GetType().GetField(a[3]);
			PropertyInfo p = c.GetType().GetProperty(a[3]);
			Type type = f != null ? f.FieldType : p.PropertyType;
			object value = Convert.ChangeType(a[4], type, CultureInfo.InvariantCulture);
			if (f != null) {
				f.SetValue(c, value);
			} else {
				p.SetValue(c, value);
			}
			break;
		case "get":
			Host.Step();
			Component from = Part(a[1], a[2]);
			FieldInfo field = from.GetType().GetField(a[3]);
			PropertyInfo property = from.GetType().GetProperty(a[3]);
			if (field == null && property == null) {
				throw new ArgumentException(a[2] + " has no member " + a[3]);
			}
			Console.WriteLine(string.Join(" ", a.Skip(1)) + ": " + Value(field != null ? field.GetValue(from) : property.GetValue(from)));
			return;
		case "wait":
			Host.Run(Math.Max(F(a[1]), Time.deltaTime));
			return;
		case "frames":
			Host.Frames(Math.Max(int.Parse(a[1]), 1));
			return;
		case "show":
			Host.Step();
			Show(a.Length > 1 ? Find(a[1]) : null, player);
			return;
		default:
			Console.WriteLine(Usage);
			return;
		}
		Host.Step();
	}

	static float F (string s) {
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	// An active object by name, else an inactive one (a hidden panel's buttons).
	static GameObject Find (string name) {
		GameObject go = GameObject.Find(name) ?? Host.SceneObjects().Find(x => x.name == name);
		if (go == null) {
			throw new ArgumentException("no object named " + name);
		}
		return go;
	}

	// A component of the named object by its type's name, the Transform included.
	static Component Part (string name, string type) {
		Component c = Find(name).GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == type);
		if (c == null) {
			throw new ArgumentException(name + " has no " + type);
		}
		return c;
	}

	// A value as read: a list or an array as its count and items.
	static string Value (object value) {
		IList list = value as IList;
		if (list != null) {
			return list.Count + ": " + string.Join(", ", list.Cast<object>().Select(Value));
		}
		return value == null ? "null" : Convert.ToString(value, CultureInfo.InvariantCulture);
	}

	// What the screen shows: level, HUD message, open panels, texts (under root or all) and OnGUI labels.
	static void Show (GameObject root, GameObject player) {
		Console.WriteLine("level: " + Application.loadedLevelName);
		if (player != null) {
			Console.WriteLine("hud: " + player.GetComponent<vp_FPPlayerEventHandler>().HUDMessage);
		}
		GameObject ui = GameObject.FindGameObjectWithTag("UI");
		if (ui != null) {
			GameObject menu = ui.GetComponent<MenuManager>().menuManager;
			Console.WriteLine("menu: " + (menu.activeInHierarchy ? string.Join(", ", menu.transform.Cast<Transform>()
				.Where(t => t.gameObject.activeSelf).Select(t => t.name)) : "closed"));
		}
		foreach (GameObject go in Host.SceneObjects()) {
			if (!go.activeInHierarchy || (root != null && !Under(go.transform, root.transform))) {
				continue;
			}
			Text text = go.GetComponent<Text>();
			TextMesh mesh = go.GetComponent<TextMesh>();
			if (text != null || mesh != null) {
				Console.WriteLine(Path(go.transform) + ": " + (text != null ? text.text : mesh.text));
			}
		}
		if (Host.guiLabels.Count > 0) {
			Console.WriteLine("gui: " + string.Join(" | ", Host.guiLabels));
		}
	}

	static bool Under (Transform t, Transform root) {
		for (; t != null; t = t.parent) {
			if (t == root) {
				return true;
			}
		}
		return false;
	}

	static string Path (Transform t) {
		return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
	}
}
