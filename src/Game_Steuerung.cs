/*
 * Runs the flight loop. While round_started is set, the plane flies right at plane_speed, and
 * reaching x 11 ends a flight. In single player the flight count is reported, the plane wraps to x
 * -11 at the same height and the speed may rise with difficulty. In multiplayer the height and
 * speed go to Mserver, and the next flight waits for New_Flight(y, speed). LostLife, called from
 * outside this file, counts down from three lives and either restarts after waitTime or ends the
 * game.
 */
using UnityEngine;
using System.Collections;

public class Game_Steuerung : MonoBehaviour {
	
	public SinglePlayer_server Sserver;
	public MultiPlayer_server Mserver;

	public AudioClip sound_plane;
	public AudioClip sound_explosion;
	public GameObject plane;
	public Rigidbody2D plane_rid;
	public float plane_speed;
	public float waitTime;
	
	private Vector3 last_position;
	private int lifes;
	public bool round_started;
	public bool game_over;
	
	private int durchlaeufe;
	private int last_dead;
	// Use this for initialization
	void Start () {
		lifes = 3;
		durchlaeufe = 0;
		game_over = false;
		
		if(Application.loadedLevelName == "SinglePlayer")
		{
			StartCoroutine(New_Flight());
		}
	}
	
	void FixedUpdate () {
		if(round_started && !game_over)
		{
			// The horizontal speed is plane_speed times the fixed step, while vertical velocity is
			// kept. Example: 100 × 0.02 gives 2 units per second.
			plane_rid.velocity = new Vector2(plane_speed * Time.fixedDeltaTime, plane_rid.velocity.y);
	
			if(plane.transform.position.x >= 11.0f)
			{
				Next_Flight();
			}
		}
	}
	
	public  IEnumerator New_Flight()
	{
		round_started = false;
		if(!game_over)
		{
			// Records the flight count at the last restart, so speed steps count from the last
			// life lost.
			last_dead = durchlaeufe;
			
			last_position = new Vector3(-11.0f, -2.2f, 0);
			plane_rid.velocity = new Vector2(0, 0);
			plane.transform.position = last_position;
			yield return new WaitForSeconds(waitTime);
			round_started = true;
			
			// Sound plays when no "Sound" key is stored or when it parses as true.
			if(!PlayerPrefs.HasKey("Sound")||bool.Parse(PlayerPrefs.GetString("Sound")))
			{
				AudioSource.PlayClipAtPoint(sound_plane, new Vector3(0, 0, 0));
			}
		}
	}
	
	public void New_Flight(float plane_y, float Pplane_speed)
	{
		round_started = false;
		if(!game_over)
		{
			plane_speed = Pplane_speed;
			last_position = new Vector3(-11.0f, plane_y , 0);
			plane_rid.velocity = new Vector2(0, 0);
			plane.transform.position = last_position;

			round_started = true;
			
			if(!PlayerPrefs.HasKey("Sound")||bool.Parse(PlayerPrefs.GetString("Sound")))
			{
				AudioSource.PlayClipAtPoint(sound_plane, new Vector3(0, 0, 0));
			}
		}
	}
	
	private void Next_Flight()
	{
		round_started = false;
		if(!game_over)
		{
			if(Application.loadedLevelName == "SinglePlayer")
			{
					Sserver.FlightEnded(durchlaeufe+1);
			}
			else if(Application.loadedLevelName == "MultiPlayer_Game")
			{
					// In multiplayer the plane is not moved here, and round_started stays false
					// until New_Flight(y, speed) is called.
					Mserver.FlightEnded(plane.transform.position.y, plane_speed);
			}
			
			if(Application.loadedLevelName == "SinglePlayer")
			{
				durchlaeufe += 1;
				
				last_position = plane.transform.position;
				last_position.x = -11.0f;
				plane.transform.position = last_position;
			

				if(PlayerPrefs.GetInt("Difficulty") == 1)
				{

				}
				else if(PlayerPrefs.GetInt("Difficulty") == 2)
				{
					// Example: with last_dead 7 the speed rises by 20 once the count reaches 12,
					// then again at 17, and so on.
					if((durchlaeufe-last_dead)%5==0)
					{
						plane_speed += 20;
					}
				}
				else if(PlayerPrefs.GetInt("Difficulty") == 3)
				{
					if((durchlaeufe-last_dead)%3==0)
					{
						plane_speed += 25;
					}
				}
			
			
			
				round_started = true;
				
				if(!PlayerPrefs.HasKey("Sound")||bool.Parse(PlayerPrefs.GetString("Sound")))
				{
					AudioSource.PlayClipAtPoint(sound_plane, new Vector3(0, 0, 0));
				}
			}
		}
	}
	
	public void LostLife()
	{
		if(!PlayerPrefs.HasKey("Sound")||bool.Parse(PlayerPrefs.GetString("Sound")))
		{
			AudioSource.PlayClipAtPoint(sound_explosion, new Vector3(2.5f, -4, 0));
		}

		// Lives never go below zero.
		if(lifes > 0)
		{
			lifes--;
		}
		
		if(Application.loadedLevelName == "SinglePlayer")
		{
			Sserver.LostLife(lifes);
		}
		else if(Application.loadedLevelName == "MultiPlayer_Game")
		{
			Mserver.LostLife(lifes);
		}
		
		if(lifes <= 0)
		{
			LostGame();
		}
		else
		{
			StartCoroutine(New_Flight());
		}
	}
	
	private void LostGame()
	{
		round_started = false;
		plane.SetActive (false);
	
		if(Application.loadedLevelName == "SinglePlayer")
		{
			Sserver.GameOver();
		}
		else if(Application.loadedLevelName == "MultiPlayer_Game")
		{
			Mserver.GameOver();
		}
	}
}
