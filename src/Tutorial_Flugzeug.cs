/*
 * Drives the plane rightward across the screen, wrapping it from x 11 back to -11; after the third
 * pass it stops and GetFlyFinished turns true, which Tutorial_Ablauf polls.
 */
using UnityEngine;

public class Tutorial_Flugzeug : MonoBehaviour {
	bool second_fly;
	int fluege;
	void Start () {
		fluege = 0;
		second_fly = false;
		gameObject.transform.position = new Vector3 (-11, gameObject.transform.position.y, gameObject.transform.position.z);
	}
	void FixedUpdate () {
		if (!second_fly) {
			// Only horizontal velocity is set, keeping gravity's y; with a 0.02 s step that is 4
			// units per second.
			gameObject.GetComponent<Rigidbody2D> ().velocity = new Vector2 (200 * Time.fixedDeltaTime, gameObject.GetComponent<Rigidbody2D> ().velocity.y);
			if (gameObject.transform.position.x >= 11) {
				fluege++;
				gameObject.transform.position = new Vector3 (-11, gameObject.transform.position.y, gameObject.transform.position.z);
				if(fluege >= 3) {
					second_fly = true;
					gameObject.GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, 0);
				}
			}
		}
	}
	public bool GetFlyFinished() {
		return second_fly;
	}
}
