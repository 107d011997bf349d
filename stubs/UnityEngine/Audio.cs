// Plain stand-in of the Unity engine: audio clips and sources (nothing is heard; the play state is kept).
namespace UnityEngine {

	public class AudioClip : Object {
		public float length;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float pitch = 1f;
		public bool loop;
		float vol = 1f;
		bool playing;
		float startedAt;

		public float volume {
			get { return vol; }
			set { vol = value < 0f ? 0f : value > 1f ? 1f : value; }
		}

		// Playing from Play until Stop, or until a non-looping clip's length has passed.
		public bool isPlaying {
			get {
				if (playing && clip != null && clip.length > 0f && !loop && Time.time - startedAt >= clip.length) {
					playing = false;
				}
				return playing;
			}
		}

		public void Play () {
			playing = true;
			startedAt = Time.time;
		}

		public void Stop () {
			playing = false;
		}

		// A one-shot sound does not change the play state.
		public void PlayOneShot (AudioClip clip) {
		}
	}
}
