// Plain stand-in of the player kit: the player's event handler (health, HUD text, death, facing).
using System;
using System.Collections.Generic;
using UnityEngine;

public class vp_PlayerEventHandler : MonoBehaviour {
	// Event objects are not serialised: a copy keeps its own.
	// The object the player faces (none by default).
	[NonSerialized] public vp_Value<vp_Interactable> Interactable = new vp_Value<vp_Interactable>();
	// The components registered to the handler.
	[NonSerialized] public List<object> Registered = new List<object>();

	public void Register (object target) {
		Registered.Add(target);
	}

	public void Unregister (object target) {
		Registered.Remove(target);
	}
}

public class vp_FPPlayerEventHandler : vp_PlayerEventHandler {
	// Health counts 0..1, and Set keeps it at most 1 (full).
	[NonSerialized] public vp_Value<float> Health;
	[NonSerialized] public vp_Message<float> TakeDamageValue;
	[NonSerialized] public vp_Message TakeDamage;
	[NonSerialized] public vp_Message<string> HUDText;
	[NonSerialized] public vp_Activity Dead = new vp_Activity();
	// The HUD's message (the host prints it).
	public string HUDMessage = "";

	float health = 1f;

	// Built with the object (other scripts use the events before this Awake).
	public vp_FPPlayerEventHandler () {
		Health = new vp_Value<float>(() => health, v => health = Math.Clamp(v, 0f, 1f));
		TakeDamageValue = new vp_Message<float>(x => Health.Set(health - x));
		TakeDamage = new vp_Message(() => Health.Set(health - 0.01f));
		HUDText = new vp_Message<string>(text => HUDMessage = text);
	}
}
