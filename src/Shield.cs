/*
 * Slides its object down into its placed position: Start stores that position as the target and
 * lifts the object 4 units above the main camera's top edge, and FixedUpdate lowers it.
 */
using UnityEngine;

public class Shield : MonoBehaviour {

	private bool animation_finished;
	private Vector3 end_position;

	// Use this for initialization
	private void Start () {

		end_position = this.gameObject.transform.position;
		this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, 
					Camera.main.ScreenToWorldPoint(new Vector3(0f,Camera.main.pixelHeight,0)).y + 4f, 
					this.gameObject.transform.position.z);

		animation_finished = false;
	}
	
	// Update is called once per frame
	private void FixedUpdate () 
	{
		if(!animation_finished)
		{
			if(this.gameObject.transform.position.y <= end_position.y)
			{
				animation_finished = true;
			}
			else
			{
				// At 8 units per second the last step can end slightly below the target.
				this.gameObject.transform.position -= new Vector3(0, 8*Time.fixedDeltaTime, 0);
			}
		}
	}
}
