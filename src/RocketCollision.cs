/*
 * Deactivates the object it is attached to when it collides with anything tagged "Player" or
 * "WoodenTower", and leaves it active after any other collision.
 */
using UnityEngine;
[System.Serializable]
public class RocketCollision : MonoBehaviour {
	
	void OnCollisionEnter(Collision collision)
	{
		 if(collision.gameObject.tag == "Player")
		{
			gameObject.SetActive(false);
		  
		}
		if(collision.gameObject.tag == "WoodenTower")
		{
			gameObject.SetActive(false);	
		}

	}
}
