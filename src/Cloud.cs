/*
 * Gives a cloud a random size and position, then drifts it right and wraps it from x 13 back to x
 * -13.
 */
using UnityEngine;

public class Cloud : MonoBehaviour {
	
	private float speed;
	
	void Start () {
		float groesse = Random.Range(0.1f, 0.4f);
		gameObject.transform.localScale = new Vector3(groesse, groesse, 1);
		
		float x = Random.Range(-10.0f, 10.0f);
		float y = Random.Range(0.0f, 4.4f);
		gameObject.transform.position = new Vector3(x, y, 1);
		
		// Example: a scale of 0.3 gives a speed of 0.15 units per second, so smaller clouds move
		// more slowly.
		speed = groesse/2;
	}
	
	void FixedUpdate () {
		gameObject.transform.position += new Vector3 (speed * Time.fixedDeltaTime, 0, 0);
		
		if(gameObject.transform.position.x > 13.0f)
		{
			gameObject.transform.position = new Vector3(-13.0f,gameObject.transform.position.y, gameObject.transform.position.z);
		}
	}
}
