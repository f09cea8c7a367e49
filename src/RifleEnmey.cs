/*
 * Controls a stationary rifle enemy that shoots when the player is within attackDist. Update plays
 * the idle clip when the player is farther away. When the player is close, it calls Attack, which
 * turns the enemy toward "Player" and starts Anim repeating. Each Anim shows a short muzzle flash
 * and replays the attack clip on layer 1. It then raycasts toward the player and takes 0.2 health
 * when the first collider hit is tagged "Hit". Leaving range or pausing cancels the repeat and
 * clears isAttackAnimationStart, so it restarts on return.
 */
using UnityEngine;
[System.Serializable]
public class RifleEnmey : MonoBehaviour {
	
	
	private Transform player;
	private Transform target;
	public Transform model;
	public GameObject muzzelFlash;
    public GameObject muzzelFlashPosition;
    private float tempspeed;
    public AnimationClip idleAnim;
    public AnimationClip attackAnim;
    public AnimationClip dieAnim;
    private float damage=0.5f;
	private bool isAttackAnimationStart;
	public float attackDist=5;
	void Start () 
	{
		player = GameObject.Find("Player").transform;
        model.animation[attackAnim.name].wrapMode = WrapMode.Once;
	}
	
	void Update () 
	{ 
		if(GameManager.isPause || GameManager.playerHealth<=0)
		{
				model.animation.Stop();
				CancelInvoke("Anim");
				isAttackAnimationStart=false;
		}
		else
		{
				// There are two separate distance checks, and a distance exactly equal to
				// attackDist counts as in range.
				if(Vector3.Distance(model.position,player.position)> attackDist)
				{ 
					   model.animation.Play(idleAnim.name);
				}
				if(Vector3.Distance(model.position,player.position)<=attackDist)
				{	
						Attack ();
						this.rigidbody.constraints=RigidbodyConstraints.FreezePositionX|RigidbodyConstraints.FreezePositionZ|RigidbodyConstraints.FreezeRotationX|RigidbodyConstraints.FreezeRotationY;
		
				}
				else
				{
						
						model.animation[attackAnim.name].layer = -1;
						CancelInvoke("Anim");
						isAttackAnimationStart=false;
				}
		
		}
		
	}
	void Attack()
	{
		
		target = GameObject.Find("Player").transform;
		Vector3 dir = target.position -this.transform.position;
		dir.y = dir.y*2;
		dir.x = dir.x*2;
		dir.z = dir.z*2;
		Quaternion rot = Quaternion.LookRotation(dir);
		rot.x = 0f;
		rot.z = 0f;
		this.transform.rotation = rot;
		
		
		model.animation.Stop(idleAnim.name);
		model.animation[attackAnim.name].layer = 1;
		model.animation.Play(attackAnim.name);
		if(!isAttackAnimationStart)
		{
			
			// The first shot fires immediately, then one every 1.5 s. For example, 10 s in range
			// gives shots at 0, 1.5 … 9 s, which is 7 shots and 1.4 health.
			InvokeRepeating("Anim",0,1.5f);
			isAttackAnimationStart=true;
		}
	}
	void Anim()
	{
		GameObject muzzelflashPre  = (GameObject) Instantiate(muzzelFlash,muzzelFlashPosition.transform.position,muzzelFlashPosition.transform.rotation);
		// The flash clone is removed 0.07 s after it appears.
		Destroy(muzzelflashPre,0.07f);
		model.animation.Stop(idleAnim.name);
		model.animation[attackAnim.name].layer = 1;
		model.animation.Play(attackAnim.name);
		Vector3 direction=GameObject.Find("Player").transform.position- transform.position;
		RaycastHit hit;
		if(Physics.Raycast(transform.position, direction,out hit))
		{
			if(hit.collider.tag =="Hit"){
              GameManager.playerHealth = GameManager.playerHealth-0.2f;
			  
			  Vector3 incomeVector = hit.point - transform.position;
			  Vector3 reflectVector = Vector3.Reflect(incomeVector,hit.normal);
			
			 Debug.DrawLine(transform.position,hit.point, Color.red);
			 Debug.DrawRay(hit.point,reflectVector, Color.green);
			 } 
		}
	}
	void ShowMuzzleEffect()
	{
	    print("Muzzle Flash");
        GameObject muzzelflash = (GameObject)Instantiate(muzzelFlash, muzzelFlashPosition.transform.position, muzzelFlashPosition.transform.rotation);
        // A zero delay removes the flash at the end of the current frame.
        Destroy(muzzelflash, 0);
	}
}
