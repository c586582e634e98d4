/*
 * Turns the assigned windmill about its z axis by minus four degrees per second.
 */
using UnityEngine;

public class Windmuehle : MonoBehaviour {
	
	public GameObject windmuehle;
	
	void FixedUpdate () {
		windmuehle.transform.Rotate(new Vector3(0, 0, -4)*Time.fixedDeltaTime);
	}
}
