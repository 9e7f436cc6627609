using UnityEngine;

public class PerlBeh : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Spins about the local y axis by a random 3.1 to 4.2 degrees per frame, so speed follows
		// frame rate.
		transform.Rotate(Vector3.up, Random.Range(3.1f, 4.2f));
	}
}
