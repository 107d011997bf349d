// Plain stand-in of the Unity engine: the scene, its load step, the frame loop with Unity's messages
// and invokes, and the host's side (levels, prefab assets, keys, buttons, OnGUI clicks, logs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public static class Time {
		/// <summary>
		/// A fixed step of 0.02 s every frame, where Unity's deltaTime is the measured length of
		/// the last frame.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
		/// <summary>
		/// Counts only stepped time, frames times 0.02 s, so it stands still between Host.Step
		/// calls, unlike Unity's clock.
		/// </summary>
		public static float time { get { return (float)Host.now; } }
	}

	public static class Input {
		internal static HashSet<string> keys = new HashSet<string>();
		internal static HashSet<string> buttons = new HashSet<string>();

		/// <summary>
		/// True only in the frame after Host.PressKey or PressButton named it; an unknown name
		/// gives false here, where Unity throws for an unknown key or an undefined button.
		/// </summary>
		public static bool GetKeyDown (string name) { return keys.Contains(name); }
		public static bool GetButtonDown (string buttonName) { return buttons.Contains(buttonName); }
	}

	public static class GUI {
		internal static string clicked;

		/// <summary>
		/// Nothing is drawn: groups do nothing, and Box and Button only record their text in
		/// Host.guiLabels.
		/// </summary>
		public static void BeginGroup (Rect position) { }
		public static void EndGroup () { }
		public static void Box (Rect position, string text) { Host.guiLabels.Add(text); }

		/// <summary>
		/// Clicked by its text, set through Host.ClickGUI, not by the mouse's position, so every
		/// button with that text reports the click in that frame's OnGUI.
		/// </summary>
		public static bool Button (Rect position, string text) {
			Host.guiLabels.Add(text);
			return clicked == text;
		}
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }
		/// <summary>
		/// Defaults to the working directory, where Unity gives a per-user folder for the
		/// application.
		/// </summary>
		public static string persistentDataPath { get; internal set; } = System.IO.Directory.GetCurrentDirectory();

		// Takes effect at the end of the frame.
		public static void LoadLevel (string name) { Host.pendingLevel = name; }
	}

	public static class Debug {
		public static void Log (object message) { Host.Log("" + message); }
		public static void LogError (object message) { Host.Log("Error: " + message); }
		/// <summary>
		/// Draws nothing, unlike Unity's line in the Scene view.
		/// </summary>
		public static void DrawLine (Vector3 start, Vector3 end, Color color) { }
	}

	public static class Host {
		internal class Invocation {
			public MonoBehaviour target;
			public string method;
			public double time;
			public float rate;
			public bool cancelled;
		}

		public static Action<string> levelLoader;
		public static List<string> logs = new List<string>();
		public static List<string> guiLabels = new List<string>();

		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<Object> pendingDestroy = new List<Object>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static string pendingLevel;
		internal static double now;
		static long frame;
		static bool loading;
		static HashSet<string> nextKeys = new HashSet<string>();
		static HashSet<string> nextButtons = new HashSet<string>();
		static string nextClick;
		static HashSet<(Component, Component)> touching = new HashSet<(Component, Component)>();
		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		public static void SetPersistentDataPath (string path) { Application.persistentDataPath = path; }
		public static void PressKey (string key) { nextKeys.Add(key); }
		public static void PressButton (string button) { nextButtons.Add(button); }
		public static void ClickGUI (string label) { nextClick = label; }

		public static List<GameObject> SceneObjects () {
			return scene.FindAll(go => !go.destroyed);
		}

		internal static void Log (string line) {
			logs.Add(line);
			Console.WriteLine(line);
		}

		// Clears the scene and builds the level inside a load step; then every active object wakes.
		public static void LoadLevel (string name) {
			foreach (GameObject go in scene.ToArray()) {
				if ((object)go.transform.parent == null && !go.destroyed) DestroyNow(go);
			}
			scene.Clear();
			invokes.Clear();
			pendingDestroy.Clear();
			touching.Clear();
			pendingLevel = null;
			Application.loadedLevelName = name;
			loading = true;
			try {
				levelLoader(name);
			} finally {
				loading = false;
			}
			foreach (GameObject go in scene.ToArray()) {
				if ((object)go.transform.parent == null && go.activeInHierarchy) Activate(go);
			}
		}

		// A prefab asset stays out of the scene: not found and sent no messages.
		public static void MarkAsset (GameObject go) {
			go.isAsset = true;
			go.inScene = false;
			scene.Remove(go);
			foreach (Transform child in go.transform.children) MarkAsset(child.gameObject);
		}

		public static void Frames (int n) {
			for (int i = 0; i < n; i++) Step();
		}

		public static void Run (float seconds) {
			Frames((int)Math.Ceiling(seconds / Time.deltaTime - 1e-4));
		}

		public static void Step () {
			frame++;
			now = frame * (double)Time.deltaTime;
			Swap(Input.keys, nextKeys);
			Swap(Input.buttons, nextButtons);
			GUI.clicked = nextClick;
			nextClick = null;

			foreach (MonoBehaviour mb in Live()) {
				if (mb.live && !mb.started) {
					mb.started = true;
					Call(mb, "Start");
				}
			}
			foreach (MonoBehaviour mb in Live()) {
				if (mb.live && mb.started) Call(mb, "Update");
			}
			foreach (GameObject go in scene.ToArray()) {
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray()) c.EngineUpdate();
			}
			// Unity sends trigger messages in its physics step before Update; here they come after
			// Update and each component's EngineUpdate.
			Triggers();
			foreach (Invocation i in invokes.FindAll(i => i.time <= now + 1e-6)) {
				if (i.cancelled) continue;
				if (i.target.destroyed) {
					i.cancelled = true;
				} else {
					if (i.rate > 0f) i.time += i.rate; else i.cancelled = true;
					Call(i.target, i.method);
				}
			}
			invokes.RemoveAll(i => i.cancelled);
			guiLabels.Clear();
			foreach (MonoBehaviour mb in Live()) {
				if (mb.live && mb.started) Call(mb, "OnGUI");
			}
			GUI.clicked = null;
			Input.keys.Clear();
			Input.buttons.Clear();

			foreach (Object o in pendingDestroy.ToArray()) DestroyNow(o);
			pendingDestroy.Clear();
			if (pendingLevel != null) LoadLevel(pendingLevel);
		}

		static void Swap (HashSet<string> current, HashSet<string> next) {
			current.Clear();
			current.UnionWith(next);
			next.Clear();
		}

		static List<MonoBehaviour> Live () {
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (GameObject go in scene) {
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components) {
					if (c is MonoBehaviour && ((MonoBehaviour)c).live) found.Add((MonoBehaviour)c);
				}
			}
			return found;
		}

		// OnTriggerEnter when another collider's centre comes inside an enabled trigger's bounds.
		static void Triggers () {
			// Unlike Unity, no Rigidbody is needed, and only the other collider's position is
			// tested against the trigger's bounds, not its shape; OnTriggerStay and OnTriggerExit
			// are never sent, and leaving only clears the pair so a later entry fires again.
			List<Collider> colliders = new List<Collider>();
			foreach (GameObject go in scene) {
				if (go.activeInHierarchy) colliders.AddRange(go.GetComponents<Collider>());
			}
			colliders.RemoveAll(c => !c.enabled);
			foreach (Collider trigger in colliders) {
				if (!trigger.isTrigger) continue;
				foreach (Collider other in colliders) {
					if (other.gameObject == trigger.gameObject) continue;
					if (!trigger.bounds.Contains(other.transform.position)) {
						touching.Remove((trigger, other));
					} else if (touching.Add((trigger, other))) {
						foreach (Component c in trigger.gameObject.components.ToArray()) {
							if (c is MonoBehaviour) CallMessage((MonoBehaviour)c, "OnTriggerEnter", other);
						}
					}
				}
			}
		}

		// Unity's messages are found by name on the most derived class, private ones too.
		static MethodInfo FindMethod (Type type, string name, int parameters) {
			MethodInfo found;
			if (methods.TryGetValue((type, name, parameters), out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name == name && m.GetParameters().Length == parameters) {
						found = m;
						break;
					}
				}
			}
			methods[(type, name, parameters)] = found;
			return found;
		}

		internal static void Call (MonoBehaviour mb, string name) {
			CallMessage(mb, name, null);
		}

		// An exception in a message is logged with its stack and the frame goes on.
		internal static bool CallMessage (MonoBehaviour mb, string name, object value) {
			MethodInfo m = value != null ? FindMethod(mb.GetType(), name, 1) : null;
			object[] args = null;
			if (m != null) {
				Type p = m.GetParameters()[0].ParameterType;
				args = new object[] { p.IsInstanceOfType(value) ? value : Convert.ChangeType(value, p) };
			} else {
				m = FindMethod(mb.GetType(), name, 0);
			}
			if (m == null) return false;
			try {
				m.Invoke(mb, args);
			} catch (TargetInvocationException e) {
				Exception inner = e.InnerException;
				Log("Error: " + inner.GetType().Name + ": " + inner.Message + "\n" + inner.StackTrace);
			}
			return true;
		}

		internal static void AddInvoke (MonoBehaviour mb, string name, float time, float rate) {
			if (FindMethod(mb.GetType(), name, 0) == null) {
				Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called.");
				return;
			}
			invokes.Add(new Invocation { target = mb, method = name, time = now + time, rate = rate });
		}

		internal static void CancelInvoke (MonoBehaviour mb, string name) {
			foreach (Invocation i in invokes) {
				if (i.target == mb && (name == null || i.method == name)) i.cancelled = true;
			}
		}

		// Awake the first time, then OnEnable, for every script of an object that has become active.
		static void Activate (GameObject go) {
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed || !go.activeInHierarchy) continue;
				if (!mb.awoken) {
					mb.awoken = true;
					Call(mb, "Awake");
				}
				if (mb.enabled && !mb.live && go.activeInHierarchy) {
					mb.live = true;
					Call(mb, "OnEnable");
				}
			}
			foreach (Transform child in go.transform.children.ToArray()) {
				if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
			}
		}

		static void Deactivate (GameObject go) {
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.live) {
					mb.live = false;
					Call(mb, "OnDisable");
				}
			}
			foreach (Transform child in go.transform.children.ToArray()) Deactivate(child.gameObject);
		}

		internal static void ActiveChanged (GameObject go, bool active) {
			if (loading || !go.inScene) return;
			if (active) Activate(go); else Deactivate(go);
		}

		internal static void EnabledChanged (MonoBehaviour mb) {
			if (loading || !mb.gameObject.inScene || !mb.awoken) return;
			if (mb.enabled && !mb.live && mb.gameObject.activeInHierarchy) {
				mb.live = true;
				Call(mb, "OnEnable");
			} else if (!mb.enabled && mb.live) {
				mb.live = false;
				Call(mb, "OnDisable");
			}
		}

		internal static void ComponentAdded (Component c) {
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || loading || !c.gameObject.inScene || !c.gameObject.activeInHierarchy) return;
			mb.awoken = true;
			Call(mb, "Awake");
			if (mb.enabled && !mb.live && c.gameObject.activeInHierarchy) {
				mb.live = true;
				Call(mb, "OnEnable");
			}
		}

		// The values Unity's serialiser gives public fields: "" for strings, empty lists and arrays,
		// a new instance of a serialisable plain class.
		internal static void SerialiserDefaults (Component c) {
			if (!(c is MonoBehaviour)) return;
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
				if (f.GetValue(c) != null || f.IsNotSerialized || f.IsInitOnly) continue;
				Type t = f.FieldType;
				if (t == typeof(string)) {
					f.SetValue(c, "");
				} else if (t.IsArray) {
					f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
				} else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
					f.SetValue(c, Activator.CreateInstance(t));
				} else if (t.IsClass && t.IsSerializable && !typeof(Object).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null) {
					f.SetValue(c, Activator.CreateInstance(t));
				}
			}
		}

		/// <summary>
		/// Unity also sends OnDestroy to destroyed scripts that had woken; here a script gets only
		/// OnDisable, and only while live.
		/// </summary>
		internal static void DestroyNow (Object obj) {
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go == null) {
				Component c = (Component)obj;
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.live) {
					mb.live = false;
					Call(mb, "OnDisable");
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			if (go.activeInHierarchy && go.inScene) Deactivate(go);
			if ((object)go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			MarkDestroyed(go);
		}

		static void MarkDestroyed (GameObject go) {
			go.destroyed = true;
			scene.Remove(go);
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
		}

		// Copies an object with its children and components; references into the original's
		// hierarchy point into the copy's. The copy wakes at once.
		internal static Object Instantiate (Object original, Vector3? position, Quaternion? rotation) {
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy(source, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			}
			copy.transform.position = position ?? source.transform.position;
			copy.transform.rotation = rotation ?? source.transform.rotation;
			if (!loading && copy.activeInHierarchy) Activate(copy);
			return map[original];
		}

		static GameObject Copy (GameObject source, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(source.name);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.tag = source.tag;
			copy.isStatic = source.isStatic;
			copy.m_Active = source.m_Active;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components) {
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.m_GameObject = copy;
				copy.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children) {
				GameObject childCopy = Copy(child.gameObject, map);
				childCopy.transform.m_Parent = copy.transform;
				copy.transform.children.Add(childCopy.transform);
			}
			return copy;
		}

		// A script's public fields, and every field of a stand-in engine component.
		static void CopyFields (Object from, Object to, Dictionary<Object, Object> map) {
			bool engine = from.GetType().Assembly == typeof(Object).Assembly;
			if (from is Behaviour) ((Behaviour)to).m_Enabled = ((Behaviour)from).m_Enabled;
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					// Unlike Unity, a script's private fields marked SerializeField are not
					// copied, so the clone keeps its own initial values for them.
					if (f.IsNotSerialized || (!engine && !f.IsPublic)) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}

		static object CopyValue (object value, Dictionary<Object, Object> map) {
			Object o = value as Object;
			if ((object)o != null) {
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			if (value == null || value is string || value is Delegate || value.GetType().IsValueType) return value;
			Type t = value.GetType();
			if (t.IsArray) {
				Array a = (Array)((Array)value).Clone();
				for (int i = 0; i < a.Length; i++) a.SetValue(CopyValue(a.GetValue(i), map), i);
				return a;
			}
			if (value is IList) {
				IList list = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value) list.Add(CopyValue(item, map));
				return list;
			}
			if (value is IDictionary) {
				IDictionary dict = (IDictionary)Activator.CreateInstance(t);
				foreach (DictionaryEntry e in (IDictionary)value) dict[e.Key] = CopyValue(e.Value, map);
				return dict;
			}
			if (t.IsSerializable && t.IsClass && t.GetConstructor(Type.EmptyTypes) != null) {
				object copy = Activator.CreateInstance(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public)) f.SetValue(copy, CopyValue(f.GetValue(value), map));
				return copy;
			}
			return value;
		}
	}
}
