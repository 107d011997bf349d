using UnityEngine;

public class MenuScript1 : MonoBehaviour {
    public void openMenu() {

    }


	// Use this for initialization
	void Start () {
		
	}
	
	
	// Update is called once per frame
	void Update () {
		
	}
}
