/*
 * Exit screen with three Buttons: yes quits, no returns to the MENU scene, and rate opens a store
 * page. Escape also quits. Buttons are polled every physics step, which lets them detect their
 * release.
 */
using UnityEngine;

public class ExitScreen : MonoBehaviour {

	Button Yes;
	Button No;
	Button Rate;
	
	// Use this for initialization
	void Start () {
		Yes = new Button(GameObject.Find("yes"), GameObject.Find("yes_pressed"), new Vector2(0.3f, 0.3f), new Vector2(0.1f, 0.07f));
		No = new Button(GameObject.Find("no"), GameObject.Find("no_pressed"), new Vector2(0.7f, 0.3f), new Vector2(0.1f, 0.07f));
		// The same object supplies both textures, so this button does not change its look when
		// pressed.
		Rate = new Button(GameObject.Find("exitrate"), GameObject.Find("exitrate"), new Vector2(0.5f, 0.6f), new Vector2(0.5f, 0.17f));
	}
	
	void FixedUpdate () {
		if (Yes.isClicked() == true) {
			Application.Quit();
		};
		
		if (No.isClicked() == true) {
			Application.LoadLevel("MENU");
		};
		
		
		if (Rate.isClicked() == true) {
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");		
		};
		
		if (Input.GetKey(KeyCode.Escape)) {
			Application.Quit();
		};
	}
}
