/*
 * Controls a rocket-launching enemy that stays in place and fires when the player is farther than
 * attackDist. Update stops the animation and the firing loop while the game is paused or player
 * health is at or below zero. Otherwise it either cancels the loop or calls Attack, which faces
 * the player and starts Anim repeating. Each Anim call clones the enemy's "Rocket" child at
 * rocketPostion and pushes it with a force. It also plays the attack clip and raycasts toward
 * "Player" to take 20 health. The static flags are shared by every instance.
 */
using UnityEngine;
[System.Serializable]
public class LauncherEnemy : MonoBehaviour {
	public float attackDist = 5;
	public AnimationClip attackAnim;
	public AnimationClip dieAnim;
	private GameObject rocket;
	private GameObject rocketObject;
	private GameObject firedRocket;
	public GameObject rocketPostion;
    public AudioClip zombieFootStep;
    public AudioClip zombieAttack1;
    public AudioClip zombieAttack2;
	public Transform lookAtTarget;
	public Transform model;
	private Transform player;
	private bool isZombieHit;
    private bool isZombieRun;
    [System.NonSerialized]
    public static bool isZombieHitPlayer;
	private bool isRocketInstantiate;
	private bool isRigidBodyAdd;
	[System.NonSerialized]
    public static bool isRocketFire;
	private bool isAttackAnimationStart;		
	void Start()
	{
		// Attack later replaces this with the object named "First Person Controls", so after the
		// first attack the distance checks measure to that object instead.
		player=GameObject.Find("Player").transform;
		// With WrapMode.Once, the attack clip plays through a single time per Play call instead of
		// looping.
		model.animation[attackAnim.name].wrapMode = WrapMode.Once;
		    
	}
    void Update () 
	{
		if(GameManager.isPause|| GameManager.playerHealth<=0)
		{
				model.animation.Stop();
				CancelInvoke("Anim");
				isAttackAnimationStart=false;
		}
		else
		{
				// Attacks only when farther than attackDist; within that range the attack
				// animation layer is lowered and the firing loop stops.
				if(Vector3.Distance(model.position,player.position)<= attackDist)
				{
						model.animation[attackAnim.name].layer = -1;
						CancelInvoke("Anim");
						isAttackAnimationStart=false;
				}
				else
				{	
						Attack ();
						// Freezes X/Z position and X/Y rotation on the rigidbody, so physics
						// cannot slide or spin the launcher while it fires.
						this.rigidbody.constraints=RigidbodyConstraints.FreezePositionX|RigidbodyConstraints.FreezePositionZ|RigidbodyConstraints.FreezeRotationX|RigidbodyConstraints.FreezeRotationY;
				}	

			
		}
	}
	void HideRocket()
	{
		// Destroys the rocket this launcher fired last, 0.7 s from now.
		Destroy(firedRocket,0.7f);
	}
	void Attack()
	{
		
		player = GameObject.Find("First Person Controls").transform;
		Vector3 dir = player.position - this.transform.position;
		dir.y = dir.y * 2;
		dir.x = dir.x * 2;
		dir.z = dir.z * 2;
		Quaternion rot = Quaternion.LookRotation(dir);
		// Keeping only the y and w quaternion components leaves a turn about the vertical axis, so
		// the enemy faces the player without tilting.
		rot.x = 0f;
		rot.z = 0f;
		this.transform.rotation = rot;
		
		if(!isAttackAnimationStart)
		{
				// The first shot comes 0.3 s after entering this state, then one every 4 s. The
				// flag stops each frame from restarting the schedule, and the other Update
				// branches clear it together with CancelInvoke.
				InvokeRepeating("Anim",0.3f,4);
				isAttackAnimationStart=true;
		}

		
	}
	void ZombieHitPlayer()
    {
        // The integer Random.Range excludes its upper bound, so choice is 0 or 1 and each clip has
        // an even chance.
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
		
		// Searches this launcher for its child named "Rocket".
		Component[] transforms = gameObject.GetComponentsInChildren(typeof(Transform));
		foreach(Transform ts in transforms)
		{
			if(ts.gameObject.name == "Rocket")
     		{
               ts.gameObject.active =true;
				
				// Physics is added to the template child only once, and every later clone copies
				// its Rigidbody, BoxCollider and "Rocket" tag.
				if(!isRigidBodyAdd)
				{
					ts.gameObject.AddComponent(typeof(Rigidbody));
					ts.gameObject.AddComponent(typeof(BoxCollider));
					ts.gameObject.tag="Rocket";
					ts.rigidbody.mass=0.4f;
					ts.rigidbody.useGravity = false;
					isRigidBodyAdd = true;
				}
				if(!isRocketInstantiate)
				{
					
						rocketObject= ts.gameObject;
						// The scale is set on the template before cloning, so the fired copy
						// inherits it.
						rocketObject.transform.localScale = new Vector3(0.5f,0.4f,0.3f);
						firedRocket = (GameObject)Instantiate(rocketObject,rocketPostion.transform.position,rocketPostion.transform.rotation);
						
						if(firedRocket.rigidbody)
						{
							// The upward component is an integer from 140 to 159. The vector (5,
							// 140–159, 1200) is in the launcher's local space and becomes world
							// space through its rotation, so the push is mostly forward.
							int rocketAngle = Random.Range(140,160);
							firedRocket.rigidbody.AddForce(this.transform.TransformDirection(new Vector3(5,rocketAngle,1200)));
							// Layer 2 puts the attack clip above any lower-layer clips while it
							// plays, and Update drops it to -1 when the player comes within range.
							model.animation[attackAnim.name].layer = 2;
							model.animation.Play(attackAnim.name);
						
						Vector3 direction=GameObject.Find("Player").transform.position- transform.position;
						RaycastHit hit;
                        
						// Damage does not depend on the rocket's flight. If the first collider on
						// the line toward "Player" is tagged "Hit", 20 health comes off at launch.
						if(Physics.Raycast(transform.position, direction,out hit))
						{
							if(hit.collider.tag =="Hit"){
                                GameManager.playerHealth -=20;
								Vector3 incomeVector = hit.point - transform.position;
								Vector3 reflectVector = Vector3.Reflect(incomeVector,hit.normal);
								
								Debug.DrawLine(transform.position,hit.point, Color.red);
								Debug.DrawRay(hit.point,reflectVector, Color.green);
							 }
						}
						
						isRocketFire = true;
						ts.localPosition = new Vector3(-192.7407f,20.44312f,117.4433f);
						// HideRocket runs 0.6 s from now and destroys the clone 0.7 s after that,
						// so each fired rocket lasts about 1.3 s, well inside the 4 s firing
						// period.
						Invoke("HideRocket",0.6f);
						}
						else
						{
							Destroy(firedRocket);	
							
						}
						
					
				}
				
				
			}
		}

	}
}
