/*
 * Toggles a pause menu with the "i" key or show(), and closes the crafting GUI whenever the menu
 * is toggled or opened. Every frame it hides the touch-control canvas while either GUI is shown.
 * OnGUI draws a box with four buttons, and each button only closes the menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuScript : MonoBehaviour {
	public int logs;
	public int rocks;
	public int bottles;
	public int cloth;
	public int ironore;
	private CraftingScript crafting;
	public bool showGUI;

	// Use this for initialization
	void Start () {
		// Update and show() read this parent CraftingScript, so one must exist above this object.
		crafting = GetComponentInParent(typeof(CraftingScript)) as CraftingScript;
	}

	public void show() {
		showGUI = true;
		crafting.showCraftingGUI = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown("i")) {
			showGUI = !showGUI;
			crafting.showCraftingGUI = false;
		}
		
		// The canvas is looked up by object name on every frame.
		Canvas touchControls = GameObject.Find ("MobileSingleStickControl").GetComponent(typeof(Canvas)) as Canvas;
		if (showGUI || crafting.showCraftingGUI) {
			touchControls.enabled = false;
		} else {
			touchControls.enabled = true;
		}
	}
	
	void OnGUI() {
		if (showGUI) {
			GUI.BeginGroup(new Rect(10,10,Screen.width - 40,Screen.height - 20));
				// All buttons are inside this group
				
				GUI.Box(new Rect(20,20,Screen.width - 40,Screen.height - 40),"Game Paused");
				
					// The buttons sit 390, 300, 210 and 120 pixels above the bottom edge, so with
					// a height of 80 they are spaced 10 pixels apart.
					if (GUI.Button(new Rect(30,Screen.height - 390,Screen.width - 80,80),"Resume Game")) {
						showGUI = false;
					}
				
					if (GUI.Button(new Rect(30,Screen.height - 300,Screen.width - 80,80),"Open Inventory")) {
						showGUI = false;
					}
				
					if (GUI.Button(new Rect(30,Screen.height - 210,Screen.width - 80,80),"Open Crafting")) {
						showGUI = false;
					}
				
				
					if (GUI.Button(new Rect(30,Screen.height - 120,Screen.width - 80,80),"Quit Game")) {
						showGUI = false;
					}
			
			GUI.EndGroup();
		}
		
		
	}
}
