/*
 * When health reaches exactly zero, the NPC stops being kinematic, gets a small push, plays its
 * sound and is destroyed once the clip has finished.
 */
using UnityEngine;
using UnityEngine.UI;

public class NPCController : MonoBehaviour {
	public int health = 5;
	bool dead;
	
	GameObject NPC;
	Rigidbody rb;
	
	// Use this for initialization
	void Start () {
		NPC = gameObject;
		rb = GetComponent<Rigidbody>();
	}
	
	void Killed() {
		Destroy(NPC);
	}
	
	// Update is called once per frame
	void Update () {
		if (health == 0 && !dead) {
		    dead = true;
			// Setting health to -1 keeps the zero check from matching again.
			health = -1;
			rb.isKinematic = false;
			rb.AddForce (1,1,1);
		    AudioSource audio = GetComponent<AudioSource>();
		    audio.Play();
			Invoke("Killed", audio.clip.length);
		}
	}
}
