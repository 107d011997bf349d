// Plain stand-in of the Unity engine: objects, game objects, components, behaviours and transforms,
// with Unity's null test for destroyed objects and its lookup rules.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		string m_Name = "";
		internal bool destroyed;

		// A component's name is its game object's.
		public string name {
			get { Component c = this as Component; return c != null && (object)c.m_GameObject != null ? c.m_GameObject.name : m_Name; }
			set { Component c = this as Component; if (c != null && (object)c.m_GameObject != null) c.m_GameObject.name = value; else m_Name = value; }
		}

		static bool IsNull (Object o) {
			return (object)o == null || o.destroyed;
		}

		public static bool operator == (Object x, Object y) {
			if (IsNull(x) || IsNull(y)) return IsNull(x) && IsNull(y);
			return ReferenceEquals(x, y);
		}

		public static bool operator != (Object x, Object y) {
			return !(x == y);
		}

		public static implicit operator bool (Object exists) {
			return !IsNull(exists);
		}

		public override bool Equals (object other) {
			// Compares references only, unlike Unity, where Equals uses the same destroyed-aware
			// test as ==.
			return base.Equals(other);
		}

		public override int GetHashCode () {
			return base.GetHashCode();
		}

		public override string ToString () {
			return name + " (" + GetType().Name + ")";
		}

		public static Object Instantiate (Object original) {
			return Host.Instantiate(original, null, null);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			return Host.Instantiate(original, position, rotation);
		}

		public static T Instantiate<T> (T original) where T : Object {
			return (T)Host.Instantiate(original, null, null);
		}

		// Removed at the end of the frame.
		public static void Destroy (Object obj) {
			if (!IsNull(obj)) Host.pendingDestroy.Add(obj);
		}

		public static void DestroyImmediate (Object obj) {
			if (!IsNull(obj)) Host.DestroyNow(obj);
		}

		public static Object FindObjectOfType (Type type) {
			foreach (GameObject go in Host.scene.ToArray()) {
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components) {
					if (type.IsInstanceOfType(c)) return c;
				}
			}
			return null;
		}

		public static T FindObjectOfType<T> () where T : Object {
			return (T)FindObjectOfType(typeof(T));
		}
	}

	public class Component : Object {
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }

		public Component GetComponent (Type type) { return m_GameObject.GetComponent(type); }
		public T GetComponent<T> () { return m_GameObject.GetComponent<T>(); }
		public T[] GetComponents<T> () { return m_GameObject.GetComponents<T>(); }
		public Component GetComponentInChildren (Type t) { return m_GameObject.GetComponentInChildren(t); }
		public T GetComponentInChildren<T> (bool includeInactive = false) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T> (bool includeInactive = false) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
		public Component GetComponentInParent (Type t) { return m_GameObject.GetComponentInParent(t); }
		public T GetComponentInParent<T> () { return m_GameObject.GetComponentInParent<T>(); }

		// Engine work done once a frame after Update (the navigation agent walks here).
		internal virtual void EngineUpdate () {
		}
	}

	public class Behaviour : Component {
		internal bool m_Enabled = true;

		public bool enabled {
			get { return m_Enabled; }
			set {
				if (m_Enabled == value) return;
				m_Enabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null) Host.EnabledChanged(mb);
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool live;
		internal bool started;

		public void Invoke (string methodName, float time) {
			Host.AddInvoke(this, methodName, time, 0f);
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			Host.AddInvoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke () {
			Host.CancelInvoke(this, null);
		}

		public void CancelInvoke (string methodName) {
			Host.CancelInvoke(this, methodName);
		}

		public bool IsInvoking (string methodName) {
			return Host.invokes.Exists(i => i.target == this && i.method == methodName && !i.cancelled);
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool m_Active = true;
		internal bool inScene;
		internal bool isAsset;
		Transform m_Transform;
		string m_Tag = "Untagged";

		public GameObject (string name = "New Game Object") {
			this.name = name;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			components.Add(m_Transform);
			inScene = true;
			Host.scene.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_Transform; } }
		/// <summary>
		/// Any tag is accepted in this stub, unlike Unity, which throws when the tag is not
		/// defined.
		/// </summary>
		public string tag { get { return m_Tag; } set { m_Tag = value; } }
		public bool isStatic { get; set; }
		public bool activeSelf { get { return m_Active; } }

		public bool activeInHierarchy {
			get { return m_Active && !destroyed && ((object)m_Transform.m_Parent == null || m_Transform.m_Parent.m_GameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			if (m_Active == value) return;
			bool was = activeInHierarchy;
			m_Active = value;
			if (was != activeInHierarchy) Host.ActiveChanged(this, !was);
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent (Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			Host.SerialiserDefaults(c);
			components.Add(c);
			Host.ComponentAdded(c);
			return c;
		}

		public Component GetComponent (Type type) {
			foreach (Component c in components) {
				if (type.IsInstanceOfType(c)) return c;
			}
			return null;
		}

		public T GetComponent<T> () {
			foreach (Component c in components) {
				if (c is T) return (T)(object)c;
			}
			return default(T);
		}

		public T[] GetComponents<T> () {
			List<T> found = new List<T>();
			foreach (Component c in components) {
				if (c is T) found.Add((T)(object)c);
			}
			return found.ToArray();
		}

		public Component GetComponentInChildren (Type type) {
			List<Component> found = new List<Component>();
			Collect(this, type, false, found, true);
			return found.Count > 0 ? found[0] : null;
		}

		public T GetComponentInChildren<T> (bool includeInactive = false) {
			List<Component> found = new List<Component>();
			Collect(this, typeof(T), includeInactive, found, true);
			return found.Count > 0 ? (T)(object)found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T> (bool includeInactive = false) {
			List<Component> found = new List<Component>();
			Collect(this, typeof(T), includeInactive, found, false);
			return found.ConvertAll(c => (T)(object)c).ToArray();
		}

		// Depth first, the object itself first; inactive objects only when asked.
		static void Collect (GameObject go, Type type, bool includeInactive, List<Component> found, bool firstOnly) {
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.components) {
				if (type.IsInstanceOfType(c)) {
					found.Add(c);
					if (firstOnly) return;
				}
			}
			foreach (Transform child in go.m_Transform.children) {
				Collect(child.m_GameObject, type, includeInactive, found, firstOnly);
				if (firstOnly && found.Count > 0) return;
			}
		}

		public Component GetComponentInParent (Type type) {
			for (Transform t = m_Transform; (object)t != null; t = t.m_Parent) {
				Component c = t.m_GameObject.GetComponent(type);
				if ((object)c != null) return c;
			}
			return null;
		}

		public T GetComponentInParent<T> () {
			return (T)(object)GetComponentInParent(typeof(T));
		}

		// Calls the method on every script of this object that has it (disabled ones too).
		public void SendMessage (string methodName, object value = null) {
			bool received = false;
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour && Host.CallMessage((MonoBehaviour)c, methodName, value)) received = true;
			}
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// Matches the whole name only in this stub, unlike Unity, which also accepts a path such
		/// as "Parent/Child".
		/// </summary>
		public static GameObject Find (string name) {
			return Host.scene.Find(go => go.activeInHierarchy && go.name == name);
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return Host.scene.Find(go => go.activeInHierarchy && go.m_Tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Host.scene.FindAll(go => go.activeInHierarchy && go.m_Tag == tag).ToArray();
		}
	}

	public class Transform : Component, IEnumerable {
		internal Transform m_Parent;
		internal List<Transform> children = new List<Transform>();
		Vector3 m_LocalPosition;
		Quaternion m_LocalRotation = Quaternion.identity;
		Vector3 m_LocalScale = Vector3.one;

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

		public Vector3 position {
			get { return (object)m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = (object)m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return (object)m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = (object)m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 lossyScale {
			get { return (object)m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
		}

		public Vector3 TransformPoint (Vector3 point) {
			return position + rotation * Vector3.Scale(lossyScale, point);
		}

		public Vector3 InverseTransformPoint (Vector3 point) {
			Vector3 p = Quaternion.Inverse(rotation) * (point - position);
			Vector3 s = lossyScale;
			return new Vector3(s.x != 0f ? p.x / s.x : 0f, s.y != 0f ? p.y / s.y : 0f, s.z != 0f ? p.z / s.z : 0f);
		}

		public Vector3 TransformDirection (Vector3 direction) {
			return rotation * direction;
		}

		public void LookAt (Vector3 worldPosition) {
			Vector3 d = worldPosition - position;
			if (d.magnitude > 1e-5f) rotation = Quaternion.LookRotation(d);
		}

		// Keeps the world pose.
		public Transform parent {
			get { return m_Parent; }
			set { SetParent(value); }
		}

		/// <summary>
		/// Keeps world position and rotation, but the local scale is left as it was, unlike Unity,
		/// which also adjusts it so the world scale stays the same.
		/// </summary>
		public void SetParent (Transform p) {
			Vector3 pos = position;
			Quaternion rot = rotation;
			if ((object)m_Parent != null) m_Parent.children.Remove(this);
			m_Parent = p;
			if ((object)p != null) {
				p.children.Add(this);
				if (p.m_GameObject.isAsset) Host.MarkAsset(m_GameObject);
			}
			position = pos;
			rotation = rot;
		}

		public Transform root {
			get { Transform t = this; while ((object)t.m_Parent != null) t = t.m_Parent; return t; }
		}

		// A direct child by name, inactive ones too.
		public Transform Find (string name) {
			// A name with slashes is not followed as a path in this stub, unlike Unity.
			return children.Find(c => c.name == name);
		}

		public IEnumerator GetEnumerator () {
			return children.ToArray().GetEnumerator();
		}
	}
}
