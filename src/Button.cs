/*
 * Turns a GUITexture object into a push button. The caller must poll isClicked once per frame or
 * step. While the pointer is held inside the button it shows the pressed texture. A click is
 * reported only on the first poll after release, and only if the last held poll was inside the
 * button, so dragging off the button cancels it. Locked buttons play a different sound and never
 * report a click.
 */
using UnityEngine;

public class Button {

	private GameObject SimpleButton;
	private GameObject ClickedButton;
	private Texture Temp;
	
	private bool isPressed;
	
	private GameObject Click;
	private GameObject Wrong;
	
	public bool isNotLocked=true;
	
	public Button(GameObject Button, GameObject ButtonPressed, Vector2 Position, Vector2 Size) {
		SimpleButton = Button;
		ClickedButton = ButtonPressed;
		Temp = Button.guiTexture.texture;
		
		// Position is given from the top of the screen, so y is flipped into viewport coordinates;
		// for example 0.3 becomes 0.7.
		SimpleButton.transform.position = new Vector3(Position.x, 1.0f - Position.y, 99.0f);
		SimpleButton.transform.localScale = new Vector3(Size.x, Size.y, 1.0f);
		SimpleButton.guiTexture.enabled = true;
		Click = GameObject.Find("click");
		Wrong = GameObject.Find("wrong");
	}
	
	public bool isClicked() {
		if ((Input.GetMouseButton(0)) || (Input.touches.Length > 0)) { 		
		// The hit rectangle is centred on the position and sized by localScale in screen
		// fractions. For example, x 0.3 and width 0.1 on an 800-pixel screen give 200 to 280.
		float x1 = (SimpleButton.transform.position.x * Screen.width) - (SimpleButton.transform.localScale.x * Screen.width / 2.0f); 
		float x2 = (SimpleButton.transform.position.x * Screen.width) + (SimpleButton.transform.localScale.x * Screen.width / 2.0f); 
		float y1 = (SimpleButton.transform.position.y * Screen.height) - (SimpleButton.transform.localScale.y * Screen.height / 2.0f); 
		float y2 = y1 + (SimpleButton.transform.localScale.y * Screen.height); 
		
		float mousex = Input.mousePosition.x;
		float mousey = Input.mousePosition.y;
			// When a touch is present, the first touch replaces the mouse position.
			if (Input.touches.Length > 0) {
				mousex = Input.touches[0].position.x;
				mousey = Input.touches[0].position.y;			
			}
		if ((mousex > x1) && (mousex < x2) && (mousey > y1) && (mousey < y2)) {
                SimpleButton.guiTexture.texture = ClickedButton.guiTexture.texture;
				isPressed = true;
			} else {
				SimpleButton.guiTexture.texture = Temp;
				isPressed = false;
			}
		} else { 
			SimpleButton.guiTexture.texture = Temp;
			if ((isPressed == true) && (isNotLocked==true)) {
				if (Global.SFX == true)
					Click.audio.Play();
				isPressed = false;
				return true;
			} else if ((isPressed == true) && (isNotLocked==false)) {
				isPressed = false;
				if (Global.SFX == true)
					Wrong.audio.Play();				
			}
		}
			
		return false;
		
	}
	
}
