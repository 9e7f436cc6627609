/*
 * Makes a GUITexture toggle that flips on press rather than on release. isClicked must be polled
 * regularly. It returns true only when the box turns on; turning it off returns false. After a
 * toggle, further toggles are blocked until the mouse button or the touch is released.
 */
using UnityEngine;

public class CheckBox {

	private GameObject SimpleButton;
	private GameObject ClickedButton;
	private Texture Temp;
	
	public bool isPressed;
	
	bool isTouching;
	/// <summary>
	/// Latch that stops the box from flipping on every poll while the pointer stays held over it.
	/// </summary>
	bool isReadyForNext = true;
	
	public CheckBox(GameObject Button, GameObject ButtonPressed, Vector2 Position, Vector2 Size) {
		SimpleButton = Button;
		ClickedButton = ButtonPressed;
		Temp = Button.guiTexture.texture;
		
		SimpleButton.transform.position = new Vector3(Position.x, 1.0f - Position.y, 99.0f);
		SimpleButton.transform.localScale = new Vector3(Size.x, Size.y, 1.0f);
		SimpleButton.guiTexture.enabled = true;
	}
	
	
	public bool isClicked() {
		if ((Input.GetMouseButton(0)) || (Input.touches.Length > 0)) { 		
			if (isReadyForNext == true) { 
		
		float x1 = (SimpleButton.transform.position.x * Screen.width) - (SimpleButton.transform.localScale.x * Screen.width / 2.0f); 
		float x2 = (SimpleButton.transform.position.x * Screen.width) + (SimpleButton.transform.localScale.x * Screen.width / 2.0f); 
		float y1 = (SimpleButton.transform.position.y * Screen.height) - (SimpleButton.transform.localScale.y * Screen.height / 2.0f); 
		float y2 = y1 + (SimpleButton.transform.localScale.y * Screen.height); 
		
		float mousex = Input.mousePosition.x;
		float mousey = Input.mousePosition.y;
			if (Input.touches.Length > 0) {
				mousex = Input.touches[0].position.x;
				mousey = Input.touches[0].position.y;
				isTouching = true;
			}
		if ((mousex > x1) && (mousex < x2) && (mousey > y1) && (mousey < y2)) {
		        // The latch is closed only on a hit, so a press that starts outside and slides
		        // onto the box still toggles it.
		        isReadyForNext = false;
    			if (isPressed==false) {
				    SimpleButton.guiTexture.texture = ClickedButton.guiTexture.texture;
			  		isPressed = true;
			  		return true;
			  	} else {
					SimpleButton.guiTexture.texture = Temp;
					isPressed = false;
			  	};
			};
			};
		} 
		
		// Reopens the latch when the mouse button goes up, or when no touches remain once a touch
		// has been seen.
		if ((Input.GetMouseButtonUp(0)) || (Input.touches.Length < 1 && isTouching == true))
		isReadyForNext = true;
			
		return false;
		
	}

	/// <summary>
	/// Sets the checked texture and state directly, with no input, no sound and no return value.
	/// </summary>
	public void CHECK() {
		SimpleButton.guiTexture.texture = ClickedButton.guiTexture.texture;
		isPressed = true;
	}	
	
}
