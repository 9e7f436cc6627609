/*
 * Each frame while the game is not paused, checks four pickups (heart, clock, mask, star) against
 * the player's position and applies each one's effect once. A pickup counts as collected when its
 * renderer is hidden, so the renderer's enabled flag is the only record that it was taken. The
 * mask and star effects then run on frame-counted timers that switch the effect off again.
 */
using UnityEngine;

public class Bonus : MonoBehaviour {

	private GameObject Heart;
	private GameObject Clock;
	private GameObject Mask;
	private GameObject Star;
	private GameObject Star2;
	private GameObject BonusSound;
	
	/// <summary>
	/// Both timers start at 0, which means inactive; a pickup sets one to 20, and it then climbs by
	/// 20 each frame until it reaches 10000.
	/// </summary>
	int maskedTimer=0;
	int speedTimer=0;	
	
	// Use this for initialization
	void Start () {
		Heart = GameObject.Find("heart");
		Clock = GameObject.Find("clock");
		Mask = GameObject.Find("mask");
		Star = GameObject.Find("star");
		Star2 = GameObject.Find("star2");
		BonusSound = GameObject.Find("bonussnd");
	}
	
	// Update is called once per frame
	void Update () {
	if (Global.isPaused==false) {

		// The hit test is a square of 2 units on x and z, with height ignored; the renderer check
		// stops a pickup from firing again while the player stands on it.
		if (Mathf.Abs(Movement.POSITION.x - Heart.transform.position.x) < 2.0f) {
			if (Mathf.Abs(Movement.POSITION.z - Heart.transform.position.z) < 2.0f) {
				if (Heart.renderer.enabled == true) {
					Heart.renderer.enabled = false;
					Interface.HEALING();
					if (Global.SFX==true)
						BonusSound.audio.Play();
				};
				};
				};
				
		if (Mathf.Abs(Movement.POSITION.x - Clock.transform.position.x) < 2.0f) {
			if (Mathf.Abs(Movement.POSITION.z - Clock.transform.position.z) < 2.0f) {
				if (Clock.renderer.enabled == true) {
					Clock.renderer.enabled = false;	
					Interface.RECOVERTIME();
					if (Global.SFX==true)
						BonusSound.audio.Play();
				};
				};
				};
				
		if (Mathf.Abs(Movement.POSITION.x - Mask.transform.position.x) < 2.0f) {
			if (Mathf.Abs(Movement.POSITION.z - Mask.transform.position.z) < 2.0f) {
				if (Mask.renderer.enabled == true) {
					Mask.renderer.enabled = false;
					// Besides the masked flag, the player is made invisible, and this script never
					// sets that flag back.
					maskedTimer = 20;
					Movement.isMasked = true;
					Movement.isVisible = false;
					if (Global.SFX==true)
						BonusSound.audio.Play();
				};
				};
				};

		if (Mathf.Abs(Movement.POSITION.x - Star.transform.position.x) < 2.0f) {
			if (Mathf.Abs(Movement.POSITION.z - Star.transform.position.z) < 2.0f) {
				if (Star.renderer.enabled == true) {
					Star.renderer.enabled = false;
					// Star2 is hidden along with Star but is never tested for proximity itself, so
					// it disappears only when Star is collected.
					Star2.renderer.enabled = false;					
					speedTimer = 20;
					Movement.isQuickMove = true;
					if (Global.SFX==true)
						BonusSound.audio.Play();
				};
				};
				};
				
				
		// The timer counts frames, not seconds: from 20 it takes 499 increments of 20 to reach
		// 10000, so the effect's length depends on the frame rate. After expiry the timer stays at
		// 10000 and the flag is cleared again every frame.
		if (maskedTimer > 0 && maskedTimer < 10000)
			maskedTimer += 20;
		if (maskedTimer >= 10000)
			Movement.isMasked = false;

		if (speedTimer > 0 && speedTimer < 10000)
			speedTimer += 20;
		if (speedTimer >= 10000)
			Movement.isQuickMove = false;
				
	};
	}
}
