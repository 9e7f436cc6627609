/*
 * Runs the in-level HUD and end-of-level checks, with most state kept in the static Global class.
 * Start resets Global's win, Perls and pause flags, sizes the Timer and Perls texts, hides hearts
 * above Global.HEALTH and builds the pause and finish buttons. Update toggles pause from the
 * button or Escape and counts SECONDS down while unpaused. It loads the RESULT scene when Perls
 * reach the target, health reaches zero or time runs out. The static methods let other code
 * refresh the hearts, the Perls text and the timer; they use GameObject.Find and share the static
 * SECONDS with the running instance.
 */
using UnityEngine;

public class Interface : MonoBehaviour {
	
	
	private static int SECONDS = 40;
	GameObject Timer;
	GameObject Perls;
	int lasttime;
	float time;
	
	private Button Pause;
	private Button Finish;
	
	void Start () {
		Global.isWin = false;
		Global.PERLS = 0;
		Global.isPaused = false;
		Timer = GameObject.Find("Timer");
		Perls = GameObject.Find("Perls");
		Timer.guiText.fontSize = (int)fontSize7;
		Perls.guiText.fontSize = (int)fontSize7;
		Global.RELOAD();
		// Hearts are named heart1 to heart5, so with HEALTH 3 this hides heart4 and heart5; it
		// runs after Global.RELOAD and reads HEALTH as that call leaves it.
		for(int i = Global.HEALTH+1; i<6; i++)
		{
			GameObject.Find("heart"+i.ToString()).guiTexture.enabled = false;
		}
		SECONDS = Global.TIME_FOR_LEVEL;
		lasttime = (int)Time.time;
		Pause = new Button(GameObject.Find("pause"),GameObject.Find("pause_pressed"),
			new Vector2(0.1f,0.1f),new Vector2(0.12f,0.2f));
		Finish = new Button(GameObject.Find("finish"),GameObject.Find("finish_pressed"),
			new Vector2(0.5f,0.7f),new Vector2(0.3f,0.2f));
		Finish.isNotLocked = false;
		GameObject.Find("finish").guiTexture.enabled = Global.isPaused;
		if (!Global.MUSIC){GameObject.Find("music").audio.enabled = false;}
		Perls.guiText.text = Global.PERLS.ToString()+"/"+Global.TARGET.ToString();
	}
	
	public static void DAMAGE () {
		// Expects HEALTH to be lowered already: with HEALTH 4 it hides heart5; at zero nothing is
		// hidden.
		if (Global.HEALTH>0) { GameObject.Find("heart"+(Global.HEALTH+1).ToString()).guiTexture.enabled = false;}
	}
	
	public static void ADDPerl () {
		GameObject.Find("Perls").guiText.text = Global.PERLS.ToString()+"/"+Global.TARGET.ToString();
	}
	
	public static void HEALING() {
		Global.HEALTH = 5;
		GameObject.Find("heart1").guiTexture.enabled = true;
		GameObject.Find("heart2").guiTexture.enabled = true;
		GameObject.Find("heart3").guiTexture.enabled = true;
		GameObject.Find("heart4").guiTexture.enabled = true;
		GameObject.Find("heart5").guiTexture.enabled = true;
	}
	
	public static void RECOVERTIME() {
		SECONDS = Global.TIME_FOR_LEVEL;
	}
	
	/// <summary>
	/// Integer division happens before the float conversion, so a height of 725 gives 72, not 72.5.
	/// </summary>
	private float fontSize10 = Screen.height/10;
	private float fontSize20 = Screen.height/5 ;
	private float fontSize7 = Screen.height/15;
	private float fontSize5 = Screen.height/20;
	
	// Update is called once per frame
	void Update () {
		
		if (Pause.isClicked() || Input.GetKeyDown(KeyCode.Escape)){
			Global.isPaused = !Global.isPaused;
			GameObject.Find("paused").guiTexture.enabled = Global.isPaused;
			Finish.isNotLocked = Global.isPaused;
			GameObject.Find("finish").guiTexture.enabled = Global.isPaused;
		}
		
		if (Finish.isClicked()) {
			Application.LoadLevel("RESULT");
		}
		if(!Global.isPaused){
			// Takes off at most one second per frame, even if a frame spans several whole seconds.
			// While paused lasttime is not updated, so the first unpaused frame takes off a
			// second.
			if (lasttime < (int)Time.time) {
				SECONDS--;
				lasttime = (int)Time.time;
			}
			
			string Seconds = SECONDS.ToString();
			// Pads one digit, so 7 shows as "00:07"; values above 59 are shown as they are, such
			// as "00:99".
			if(Seconds.Length==1){ Seconds = "0" + Seconds;}
			Timer.guiText.text = "00:"+Seconds;
			if (Global.PERLS == Global.TARGET) { Application.LoadLevel("RESULT");}
			if (Global.HEALTH == 0) { Application.LoadLevel("RESULT");}
			if(SECONDS == 0){ Application.LoadLevel("RESULT");}
	
		}
	}
}
