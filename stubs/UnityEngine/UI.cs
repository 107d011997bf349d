// Plain stand-in of the Unity engine: the UI components (text, image, button, slider), which keep what is set.
namespace UnityEngine.UI {

	public class Text : MonoBehaviour {
		public string text { get; set; } = "";
	}

	public class Image : MonoBehaviour {
		public Sprite sprite { get; set; }
		Sprite shown;

		// The sprite drawn in place of sprite; reads back sprite while none is set.
		public Sprite overrideSprite {
			get { return shown != null ? shown : sprite; }
			set { shown = value; }
		}
		public Color color { get; set; } = Color.white;
	}

	public class Button : MonoBehaviour {
		public bool interactable { get; set; } = true;
	}

	public class Slider : MonoBehaviour {
		public float value { get; set; }
	}
}

// The scripts import this namespace but use nothing from it; a namespace needs a type to be seen
// from another assembly, so it holds Unity's plain callback.
namespace UnityEngine.Events {
	public delegate void UnityAction ();
}
