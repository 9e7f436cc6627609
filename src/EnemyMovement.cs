/*
 * Per-enemy chase behaviour. Update faces the target whenever the player is visible and marks it
 * close when it is within 20 units on both x and z.
 */
using UnityEngine;

public class EnemyMovement : MonoBehaviour {
	
	public Transform Personage;
	bool isPersonageClose;
	
	public AudioSource TUM;
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if (Mathf.Abs(Personage.transform.position.x - transform.position.x) < 20.0f) {
			if (Mathf.Abs(Personage.transform.position.z - transform.position.z) < 20.0f) {
			 	if (Movement.isVisible==true) {
					isPersonageClose = true;
				} else {
					isPersonageClose = false;
				};
				} else {
					isPersonageClose = false;
					};
				} else {
					isPersonageClose = false;
					};
				
		if (Movement.isVisible==true)
			transform.LookAt(Personage.transform.position);
	}
	
	/// <summary>
	/// Moves 0.1 units along the facing direction each physics step while the Update check says the
	/// target is close.
	/// </summary>
	void FixedUpdate() {
		if (isPersonageClose == true)
		transform.position += transform.forward * 0.1f;		
	}
}
