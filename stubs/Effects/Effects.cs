// Plain stand-in of the screen effects: empty components, each Effect known by its own name.
using UnityEngine;

public class Effect : MonoBehaviour {
	// Its own name: several effects sit on one camera object and are picked by it.
	public new string name;
}

public class InjuredEffect : MonoBehaviour {
}

public class FadeObjectInOut : MonoBehaviour {
}

public class FPSDisplay : MonoBehaviour {
}
