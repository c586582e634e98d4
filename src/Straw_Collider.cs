using UnityEngine;

public class Straw_Collider : MonoBehaviour {

	public Straw straw_script;

	// Use this for initialization
	private void Start () 
	{
		//Fix for Collider Problems
		this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
		this.gameObject.GetComponent<BoxCollider2D>().enabled = true;
	}


	
	private void OnTriggerEnter2D(Collider2D other)
	{
		// Only colliders tagged "Plane" cost a life, once per trigger entry.
		if(other.tag == "Plane")
		{
			straw_script.LostLife();
		}
	}

}
