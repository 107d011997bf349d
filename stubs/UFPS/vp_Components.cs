// Plain stand-in of the player kit: the weapon handler, camera, input, controller and target events.
using UnityEngine;

public class vp_FPWeaponHandler : MonoBehaviour {
	public int CurrentWeaponIndex { get; private set; }

	public bool SetWeapon (int weaponIndex) {
		CurrentWeaponIndex = weaponIndex;
		return true;
	}
}

public class vp_FPCamera : MonoBehaviour {
	public Vector3 ShakeAmplitude;
	public float ShakeSpeed;
}

public class vp_FPInput : MonoBehaviour {
}

public class vp_FPController : MonoBehaviour {
}

// Named buttons are the engine's buttons.
public static class vp_Input {
	public static bool GetButtonDown (string button) {
		return Input.GetButtonDown(button);
	}
}

public class vp_UnitType {
}

public enum vp_TargetEventOptions {
	DontRequireReceiver = 0,
	RequireReceiver
}

public static class vp_TargetEventReturn<T, U, R> {
	// Nothing registers a receiver, so none is found.
	public static R SendUpwards (Component target, string eventName, T arg1, U arg2, vp_TargetEventOptions options = vp_TargetEventOptions.DontRequireReceiver) {
		if (options != vp_TargetEventOptions.DontRequireReceiver)
			Debug.LogError("SendUpwards: no receiver for '" + eventName + "' on " + target.name);
		return default(R);
	}
}
