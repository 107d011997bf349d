// Plain stand-in of the player kit: the base of objects the player can interact with.
using System.Collections.Generic;
using UnityEngine;

public abstract class vp_Interactable : MonoBehaviour {
	public enum vp_InteractType { Normal, Trigger, CollisionTrigger }

	public vp_InteractType InteractType;
	public List<string> RecipientTags = new List<string>();
	public Texture m_InteractCrosshair;
	public string InteractText = "";
	protected vp_PlayerEventHandler m_Player;

	// With no recipient tags, the player is the recipient.
	protected virtual void Start () {
		if (RecipientTags.Count == 0)
			RecipientTags.Add("Player");
	}

	public virtual bool TryInteract (vp_PlayerEventHandler player) {
		return false;
	}

	protected virtual void OnTriggerEnter (Collider col) {
	}
}
