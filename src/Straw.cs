/*
 * Tracks a straw target's three lives: each hit informs the game controller, hides one bale from
 * each group, disables the current collider and spawns three spinning explosions, whose end
 * enables the next collider.
 */
using UnityEngine;

public class Straw : MonoBehaviour {

	public Game_Steuerung stg_script;

	public  GameObject collider_straw1, collider_straw2, collider_straw3;
	public  GameObject[] strawbales; //0-2 = Lifes 1!

	public GameObject straw_explosion;
	
	private bool animation_started;
	private int lifes;
	private GameObject[] explosions;


	// Use this for initialization
	private void Start () 
	{
		lifes = 3;
		animation_started = false;
		explosions = new GameObject[3];
		
		collider_straw1.SetActive(true);
		collider_straw2.SetActive(false);
		collider_straw3.SetActive(false);
	}

	public void LostLife()
	{
		stg_script.LostLife();

		if(lifes > 0)
		{
			lifes--;
		}

		for(int i = 0; i<3; i++)
		{
			// strawbales holds three groups of three; with lifes 2 this hides elements 2, 5 and 8.
			strawbales[lifes + i*3].SetActive(false);
		}

		// The hit collider goes off at once, and the next one turns on only when the explosion
		// ends, so no collider is active in between.
		switch(lifes)
		{
		case 2:
			collider_straw1.SetActive(false);
			break;
		case 1:
			collider_straw2.SetActive(false);
			break;
		case 0:
			collider_straw3.SetActive(false);
			break;
		}

		for(int i=0; i<explosions.Length; i++)
		{
			explosions[i] = Instantiate(straw_explosion);

			explosions[i].transform.Rotate(new Vector3(0, 0, Random.Range(0f, 360f)));
			explosions[i].transform.localScale = new Vector3(0.05f, 0.05f,1);
			explosions[i].transform.position = new Vector3(5.4f, -3.2f, 0);
		}

		animation_started = true;
	}


	private void FixedUpdate()	
	{
		if(animation_started)
		{
			for(int i=0; i<explosions.Length; i++)
			{
				explosions[i].transform.Rotate(new Vector3(0,0,1)*1000*Time.fixedDeltaTime);
				explosions[i].transform.localScale += new Vector3(0.04f, 0.04f, 0);
				explosions[i].transform.position -= new Vector3(0.1f, -0.1f, 0);
				
				
				// All three explosions grow at the same rate from 0.05, so after 49 steps each
				// reaches scale 2 in the same pass and is destroyed; at lifes 0 no collider
				// returns.
				if(explosions[i].transform.localScale.x >= 2)
				{
					animation_started = false;
					
					switch(lifes)
					{
					case 2:
						collider_straw2.SetActive(true);
						break;
					case 1:
						collider_straw3.SetActive(true);
						break;

					}
					
					Destroy(explosions[i]);
				}
				
			}
		}
	}
}
