using UnityEngine;

// Sits on the "UI"-tagged object and points at the main menu.
public class MenuManager : MonoBehaviour {

	public GameObject menuManager;
}
