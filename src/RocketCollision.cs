using UnityEngine;
[System.Serializable]
public class RocketCollision : MonoBehaviour {
	
	/// <summary>
	/// Hides a rocket on contact with the player or a wooden tower; nothing in this class reduces
	/// health.
	/// </summary>
	void OnCollisionEnter(Collision collision)
	{
		 if(collision.gameObject.tag == "Player")
		{
			// Hides the first "Rocket(Clone)" found by name, which may differ from this colliding
			// object.
			GameObject.Find("Rocket(Clone)").SetActive(false);
		  
		}
		if(collision.gameObject.tag == "WoodenTower")
		{
			GameObject.Find("Rocket(Clone)").SetActive(false);	
		}

	}
}
