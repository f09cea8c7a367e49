/*
 * Keeps a fixed set of enemies in the scene by spawning and respawning them. Start places enemy7
 * and enemy2 at their marker transforms, and the first Update schedules CheckInstantiateEnemy,
 * which switches on the respawn checks. From then on, each frame recreates enemies 1, 3, 4, 5 and
 * 6 at hard-coded positions whenever their instance reads as null, which Unity also reports for
 * destroyed objects. Enemies 2 and 7 come back only after a delay, through Invoke, and share one
 * pending flag.
 */
using UnityEngine;
[System.Serializable]
public class EnemyInstantiate : MonoBehaviour {

	public GameObject enemy1;
	public GameObject enemy2;
	public GameObject enemy3;
	public GameObject enemy4;
	public GameObject enemy5;
	public GameObject enemy6;
	public GameObject enemy7;
	public Transform enmPos2;
	public Transform enmPos3;
    
	
	
	private Vector3 position1 = new Vector3(133.3785f, -4.117751f, -30.32262f);
	private Vector3 position3 = new Vector3(120.2674f, -4.085366f, -53.38338f);
	private Vector3 position4 = new Vector3(109.0947f, -4.117751f, -30.7433f);
	private Vector3 position5 = new Vector3(66.17226f, -4.079116f, -44.67638f);
	private Vector3 position6 = new Vector3(65.65038f, -4.117751f, -48.07297f);
	private GameObject enemyIns1;
	private GameObject enemyIns2;
	private GameObject enemyIns3;
	private GameObject enemyIns4;
	private GameObject enemyIns5;
	private GameObject enemyIns6;
	private GameObject enemyIns7;
	/// <summary>
	/// Makes the zero-delay Invoke happen once, so enemyinstantiate stays false and nothing
	/// respawns until that invoke has fired.
	/// </summary>
	private bool isCheckInvoked;
	private bool enemyinstantiate;
	/// <summary>
	/// This flag is shared by enemy2 and enemy7, so only one delayed respawn can be pending at a
	/// time, and each respawn method clears it. For example, if both are null in the same frame,
	/// the enemy2 block sets it first, and enemy7 waits until RifleEnemyInstantiate2 runs 10 s
	/// later.
	/// </summary>
	private bool isSoliderInstantiate;
    
    
	void Start () 
	{
		enemyIns7 = (GameObject)Instantiate(enemy7,enmPos3.position,Quaternion.identity);
		enemyIns2 = (GameObject)Instantiate(enemy2,enmPos2.position,Quaternion.identity);	
	}
	void Update () 
	{
		if(!isCheckInvoked)
		{
			Invoke("CheckInstantiateEnemy",0);
			isCheckInvoked=true;
			
		}
		if(enemyinstantiate)
		{
			if(enemyIns1==null)
			{
				enemyIns1 = (GameObject)Instantiate(enemy1,position1,Quaternion.identity);
			}
			if(enemyIns2==null)
			{
				if(isSoliderInstantiate==false)
				{
					// A 10 s delay for the enemy2 respawn, against 6 s for enemy7 below.
					Invoke("RifleEnemyInstantiate2",10);
					isSoliderInstantiate=true;
				}
				
			}
			if(enemyIns3==null)
			{
				enemyIns3 = (GameObject)Instantiate(enemy3,position3,Quaternion.identity);
				
			}
			if(enemyIns4==null)
			{
				enemyIns4 = (GameObject)Instantiate(enemy4,position4,Quaternion.identity);			
			}
			if(enemyIns5==null)
			{
				enemyIns5 = (GameObject)Instantiate(enemy5,position5,Quaternion.identity);				
			}
			if(enemyIns6==null)
			{
				enemyIns6 = (GameObject)Instantiate(enemy6,position6,Quaternion.identity);
				
			}
			if(enemyIns7==null)
			{
				if(isSoliderInstantiate==false)
				{
					Invoke("LanucherEnemyInstantiate",6);
					isSoliderInstantiate=true;
				}
				
			}
			
		}
		
	}
	void CheckInstantiateEnemy()
	{
		enemyinstantiate=true;
	}
	void LanucherEnemyInstantiate()
	{
		// Reuses the enmPos3 marker that Start used, so the respawn appears where the first enemy7
		// did.
		enemyIns7 = (GameObject)Instantiate(enemy7,enmPos3.position,Quaternion.identity);
		isSoliderInstantiate=false;
	}
	void RifleEnemyInstantiate2()
	{
		enemyIns2 = (GameObject)Instantiate(enemy2,enmPos2.position,Quaternion.identity);
		isSoliderInstantiate=false;
	}
}
