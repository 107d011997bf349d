/*
 * Shows a notification's title and text and remembers which screen to return to, which goBack
 * passes to the main menu's notificationBack. When no target is given, it returns to
 * "ItemDetails".
 */
using UnityEngine;
using UnityEngine.UI;

public class NotificationScript : MonoBehaviour {
	public Text notificationTitle;
	public Text notificationContent;
	public MainMenuScript mainMenu;
	
	public string backTo;
	
	public void setNotification(string title, string content, string backTo = "ItemDetails") {
		notificationTitle.text = title;
		notificationContent.text = content;
		this.backTo = backTo;
	}
	
	public void goBack() {
		mainMenu.notificationBack(backTo);
	}
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
