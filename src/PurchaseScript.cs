using UnityEngine;
using UnityEngine.UI;

// The "not in the free version" screen. It sells nothing and unlocks nothing.
public class PurchaseScript : MonoBehaviour {

	public Text title;
	public Text content;
	public MainMenuScript mainMenu;
	public string backTo;

	// The caller activates the panel.
	public void show (string title, string content, string backTo) {
		this.title.text = title;
		this.content.text = content;
		this.backTo = backTo;
	}

	public void goBack () {
		gameObject.SetActive(false);
		mainMenu.notificationBack(backTo);
	}
}
