using UnityEngine;

public class MenuScript1 : MonoBehaviour {
	/// <summary>
	/// Unity creates MonoBehaviours itself, so this constructor must not touch the scene.
	/// </summary>
	public MenuScript1() {
	}


    public void openMenu() {

    }


	// Use this for initialization
	void Start () {
		
	}
	
	
	// Update is called once per frame
	void Update () {
		
	}
}
