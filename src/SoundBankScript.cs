using UnityEngine;

// Sits on the player's "SoundBank" child; its children hold the sounds, picked by their tag.
public class SoundBankScript : MonoBehaviour {

	public void PlaySoundWithTag (string tag, bool loop = false) {
		foreach (AudioSource source in GetComponentsInChildren<AudioSource> (true)) {
			if (source.gameObject.tag == tag) {
				source.loop = loop;
				source.Play ();
			}
		}
	}
}
