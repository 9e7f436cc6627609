/*
 * Each physics step, looks up every object tagged Enemy. Each enemy close enough to a visible
 * player turns toward the player and moves forward. An enemy that touches the player deals one
 * point of damage and is destroyed. The chase range and step speed are chosen once in Start from
 * the current chapter.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {
	
	private GameObject[] Monster;
	private Vector3[] LastPosition;
	private GameObject TUM;
	
	float distance = 25.0f;
	float speed = 0.1f;
	
	// Use this for initialization
	void Start () {
		TUM = GameObject.Find("tum");
		// Chapters other than 2 to 5 keep the defaults of 25 and 0.1. For example, in chapter 3 an
		// enemy 35 units away on x and 10 on z is inside 40 and moves 0.25 units per step.
		if (Global.CHAPTER_CURRENT == 2) {
			distance = 30.0f;
			speed = 0.2f;
		};
		if (Global.CHAPTER_CURRENT == 3) {
			distance = 40.0f;
			speed = 0.25f;
		};
		if (Global.CHAPTER_CURRENT == 4) {
			distance = 45.0f;
			speed = 0.3f;
		};
		if (Global.CHAPTER_CURRENT == 5) {
			distance = 50.0f;
			speed = 0.35f;
		};
	}
	
	void FixedUpdate () {
		Monster = GameObject.FindGameObjectsWithTag("Enemy");
		LastPosition = new Vector3[Monster.Length];
		bool isClose=false;
		
		for (int i=0; i < Monster.Length; i++) {
		// Positions are recorded before movement so that an enemy that does not chase can be
		// written back to where it started this step.
		LastPosition[i] = Monster[i].transform.position;
		};
		
		if (Global.isPaused==false) {
		for (int i=0; i < Monster.Length; i++) {
			if (Mathf.Abs(Movement.POSITION.x - Monster[i].transform.position.x) < distance) {
				if (Mathf.Abs(Movement.POSITION.z - Monster[i].transform.position.z) < distance) {
					if (Movement.isVisible==true) {
						isClose = true;
						Monster[i].transform.LookAt(Movement.POSITION);
						Monster[i].transform.position += Monster[i].transform.forward * speed;
						LastPosition[i] = Monster[i].transform.position;
						};
					};
				};
				
			if (isClose == false) 
				Monster[i].transform.position = LastPosition[i];
			// isClose is cleared after each enemy so the next one starts fresh.
			isClose = false;
				
			// Contact uses a square of 2 units on x and z. Making the player invisible means no
			// other enemy can hit in the same step, and none will chase until visibility returns.
			if (Mathf.Abs(Movement.POSITION.x - Monster[i].transform.position.x) < 2.0f) {
				if (Mathf.Abs(Movement.POSITION.z - Monster[i].transform.position.z) < 2.0f) {
					if (Movement.isVisible==true) {
						Movement.isVisible=false;
						Movement.SPEED = 0;
						Global.HEALTH--;
						Interface.DAMAGE();
						Destroy(Monster[i]);
						if (Global.SFX == true)
							TUM.audio.Play();
					};
					};
					};
			
		};
		};
	}
}
