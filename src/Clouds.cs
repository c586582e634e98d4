/*
 * Spawns three to six clouds at start, each equally likely to be cloud1 or cloud2.
 */
using UnityEngine;

public class Clouds : MonoBehaviour {
	
	public GameObject cloud1, cloud2;
	
	void Start () {
		int anz = Random.Range(3, 7);
		for(int i = 0; i < anz; i++)
		{
			if(Random.Range(0, 2) == 1)
			{
				Instantiate(cloud1);
			}
			else
			{
				Instantiate(cloud2);
			}
		}
	}
}
