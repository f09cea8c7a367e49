/*
 * Controls a rifle enemy that chases the player on the ground, then stops to shoot within
 * attackDist. While chasing, it turns toward the player and moves forward at localSpeed through
 * the rigidbody. It loops the move clip unless the "Daying_on_back" clip is playing. In range,
 * localSpeed drops to zero and Attack starts Anim every 0.5 s. Each shot shows a muzzle flash,
 * plays the attack clip and takes 0.1 health on a "Hit" raycast. tempspeed holds the starting
 * speed so the chase resumes at that speed.
 */
using UnityEngine;
[System.Serializable]
public class Rifle_GroundEnemy : MonoBehaviour {
	public Transform player;
	public Transform target;
	public Transform model;
	public  GameObject muzzelFlash;
   public  GameObject muzzelFlashPosition;
	public AnimationClip moveAnim;
	public AnimationClip attackAnim;
	public AnimationClip dieAnim;
    public AudioClip zombieFootStep;
    public AudioClip zombieAttack1;
    public AudioClip zombieAttack2;
	private float tempspeed;
	public float localSpeed=9;
	private bool isZombieHit;
    private bool isZombieRun;
    [System.NonSerialized]
    public static bool isZombieHitPlayer;
	private bool isAttackAnimationStart;
	private float damage=0.5f;
	public float attackDist=5;	
	void Start () 
	{
		// This snapshot is the speed restored whenever the player leaves attack range.
		tempspeed = localSpeed;
		model.animation[moveAnim.name].wrapMode = WrapMode.Loop;
		model.animation[attackAnim.name].wrapMode = WrapMode.Once;
	}
	
	void Update () 
	{ 
		if(GameManager.isPause  || GameManager.playerHealth <=0)
		{
				model.animation.Stop();
				CancelInvoke("Anim");
				isAttackAnimationStart = false;
				this.rigidbody.constraints=RigidbodyConstraints.FreezePositionX|RigidbodyConstraints.FreezePositionZ|RigidbodyConstraints.FreezeRotationX|RigidbodyConstraints.FreezeRotationY;
		}
		else
		{	 
			if(Vector3.Distance(model.position,player.position)> attackDist)
			{
				// While that clip plays, the enemy neither turns nor moves.
				if(model.animation.IsPlaying("Daying_on_back"))
				{
						model.animation.Stop(moveAnim.name);
				}
				else
				{
					isZombieHitPlayer = false;
					// The Slerp factor is deltaTime × 9. At 60 fps that is about 0.15, so each
					// frame covers roughly 15% of the remaining turn.
					model.rotation= Quaternion.Slerp(model.rotation,Quaternion.LookRotation(player.position-model.position),Time.deltaTime * 9);
					// Zeroes pitch and roll so the chase stays level even when the player is
					// higher or lower.
					model.eulerAngles = new Vector3(0,model.eulerAngles.y,0);
					// The vector has length localSpeed along the model's facing, and multiplying
					// by deltaTime makes it units per second. For example, a speed of 9 moves 0.15
					// units per frame at 60 fps.
					Vector3 forward = model.TransformDirection(0,0,localSpeed);
				    this.rigidbody.MovePosition(this.rigidbody.position+forward*Time.deltaTime);
                    model.animation.Play(moveAnim.name);
				}
                // isZombieRun is set and not cleared in this class, so the footstep sound plays
                // once, 0.1 s after the first chase frame.
                if (!isZombieRun)
                {
                    isZombieRun = true;
                    Invoke("ZombieRun",0.1f);
                }

			}
		    if(Vector3.Distance(model.position,player.position)<=attackDist)
			{
						// Zeroing the speed stops the chase step on later frames. The else branch
						// below restores it from tempspeed.
						localSpeed = 0;
						Attack ();
						this.rigidbody.constraints=RigidbodyConstraints.FreezePositionX|RigidbodyConstraints.FreezePositionZ|RigidbodyConstraints.FreezeRotationX|RigidbodyConstraints.FreezeRotationY;
		   	 
			}
			 else
			{
						model.animation[attackAnim.name].layer = -1;
					    localSpeed = tempspeed;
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
		
		if(!isAttackAnimationStart)
		{
			// One shot every 0.5 s at 0.1 health each removes 0.2 health per second while the ray
			// keeps hitting.
			InvokeRepeating("Anim",0,0.5f);
			isAttackAnimationStart=true;
		}

	}
	void ZombieHitPlayer()
    {
        int choice = Random.Range(0,2);
        if (choice == 0)
            audio.PlayOneShot(zombieAttack1, 2);
        else
            audio.PlayOneShot(zombieAttack2, 2);
    }
    void ZombieRun()
    {
        audio.PlayOneShot(zombieFootStep, 5);
    }
	void Anim()
	{
		GameObject muzzelflashPre  = (GameObject) Instantiate(muzzelFlash,muzzelFlashPosition.transform.position,muzzelFlashPosition.transform.rotation);
		Destroy(muzzelflashPre,0.07f);
		// Stops the looping move clip so the attack clip shows while firing.
		model.animation.Stop(moveAnim.name);
		model.animation[attackAnim.name].layer = 1;
		model.animation.Play(attackAnim.name);
		
		Vector3 direction=GameObject.Find("Player").transform.position- transform.position;
		RaycastHit hit;
		if(Physics.Raycast(transform.position, direction,out hit))
		{
			if(hit.collider.tag =="Hit"){
              GameManager.playerHealth = GameManager.playerHealth-0.1f;
			  
			  Vector3 incomeVector = hit.point - transform.position;
			  Vector3 reflectVector = Vector3.Reflect(incomeVector,hit.normal);
			
			 Debug.DrawLine(transform.position,hit.point, Color.red);
			 Debug.DrawRay(hit.point,reflectVector, Color.green);
			 }
		}
		
	}
	
}
