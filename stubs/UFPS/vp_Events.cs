// Plain stand-in of the player kit: its event objects (messages, values and activities).
using System;

// A message without an argument: Send runs the owner's action.
public class vp_Message {
	Action send;

	public vp_Message (Action send) {
		this.send = send;
	}

	public void Send () {
		send();
	}
}

// A message with one argument.
public class vp_Message<V> {
	Action<V> send;

	public vp_Message (Action<V> send) {
		this.send = send;
	}

	public void Send (V value) {
		send(value);
	}
}

// A value: read and written through the owner's delegates, or held here.
public class vp_Value<V> {
	V value;
	Func<V> get;
	Action<V> set;

	public vp_Value () {
		get = () => value;
		set = v => value = v;
	}

	public vp_Value (Func<V> get, Action<V> set) {
		this.get = get;
		this.set = set;
	}

	public V Get () {
		return get();
	}

	public void Set (V value) {
		set(value);
	}
}

// An activity that can be started (nothing here forbids it).
public class vp_Activity {
	public bool Active { get; private set; }

	public bool TryStart (bool startIfAllowed = true) {
		if (startIfAllowed)
			Active = true;
		return true;
	}
}
