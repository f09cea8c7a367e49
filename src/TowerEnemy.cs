using UnityEngine;

[System.Serializable]
public class TowerEnemy : MonoBehaviour
{

	public Transform runPoint;
	// the point from where the zombie starts to run
	public Transform stairPoint;
	// physical point where the zombie should reach to move up the stairs
	public Transform walkPoint;
	// point where zombie enters normal walk
	public Transform target;
	// target or gun barrel/ bullet emmiting constraint
	public Transform model;
	// model of the enemy

	public GameObject muzzelFlash;
	// prefab for the muzzel flash
	public GameObject muzzelFlashPosition;
	// muzzel flash position
	public AnimationClip moveAnim;
	// animation for zombie movement
	public AnimationClip attackAnim;
	// animation for enemy attack
	public AnimationClip dieAnim;
	// animation for enemy death
	public AnimationClip idleAnim;
	// animation for idle state
	private float tempspeed;
	public float localSpeed = 9;
	private bool isAttackAnimationStart;
	// check if the attack animation started
	private bool moveStair;
	// check if the zombir has started sending towards stair
	private bool attack;
	// check if the zombie can start attacking
	private float damage = 0.5f;
	// gun damage (this is a dummy variable)

	public float runDist = 5;
	// distance to run while coming out of the smoke
	public float stairDist = 5;
	// first movement o the zombie out of the smoke towards the stair
	public float moveDist = 5;
	// second movement of the zombie at the start of the stair case
	
	public StairSoldierAI AIScriptInvoke;
	// class that controlls the behaviour of the stair soldier once it reaches the stair case

	public void Start()
	{
		tempspeed = localSpeed;
		model.animation[moveAnim.name].wrapMode = WrapMode.Loop;
		// add loop to the wrap mode of the moveAnim
		model.animation[attackAnim.name].wrapMode = WrapMode.Once;
		
	}
	
	/// <summary>
	/// The phase is re-chosen from distances every frame. moveStair keeps the run phase from coming
	/// back once climbing starts, and attack keeps the enemy attacking once it reaches walkPoint.
	/// </summary>
	public void Update()
	{
		// check if the game is paused and stop the current animation
		if (GameManager.isPause)
		{
			model.animation.Stop();
			// stop attack and wait for the game maanger to invoke the same
			CancelInvoke("Anim");
			isAttackAnimationStart = false;
			// Freezing the rigidbody on pause or death stops physics from moving the enemy while
			// no phase logic runs. Cancelling the invoke and clearing the flag lets Attack restart
			// firing later.
			rigidbody.constraints = RigidbodyConstraints.FreezeAll;

		}
		else if(GameManager.playerHealth<=0)
		{
			model.animation.Stop();
			CancelInvoke("Anim");
			isAttackAnimationStart = false;
			rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		}
			

		else
		{
			// check if zombie has reached the out of the smoke
			if (Vector3.Distance(model.position, runPoint.position) > runDist && !moveStair)
				// run while coming out of the smoke
				TowerEnemyRun();
			// check if the zombie has reached the stair case
			else if (Vector3.Distance(model.position, stairPoint.position) > stairDist)
				// call the climb method to go up the stair case
				EnemyClimOnTower();
			// check if the zombie reached at the starting of the stair case
			else if (Vector3.Distance(model.position, walkPoint.position) > moveDist && !attack)
				// call the slowWalk method to a very slow controlled movement towards the end of the tower
				EnemySlowWalk();
			else
				// call the method to start attacks from the position of the stair case
				EnemyAttack();
		}
	}
	
	// method to start attacks from the position of the stair case

	public void EnemyAttack()
	{
		model.animation.Stop(moveAnim.name);
		// ban walk or any other movement once the attack starts
		attack = true;
		// The attack is raised to layer 9 here. Anim drops it back to layer 1 on each shot.
		model.animation[attackAnim.name].layer = 9;
		// play attack and call the attack method
		model.animation.Play(attackAnim.name);
		Attack();
	}
	
	// method to start running of the zombie outof the smoke
	public void TowerEnemyRun()
	{
		if (model.animation.IsPlaying("Daying_on_back"))
		{
			model.animation.Stop(moveAnim.name);
			return;
		}
		model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(runPoint.position - model.position), Time.deltaTime* 9);
		// add forward motion to the character to replicate running
		model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);
		// The run moves along local forward at localSpeed, which is 9 units per second by default.
		Vector3 direction = model.TransformDirection(0, 0, localSpeed);
		rigidbody.MovePosition(rigidbody.position + direction * Time.deltaTime);
		model.animation.Play(moveAnim.name);
		// play the run anim
		
	}
	// the method to move the zombie towards the start point of the stair case
	public void EnemyClimOnTower()
	{
		moveStair = true;
		model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(stairPoint.position - model.position), Time.deltaTime* 9);
		model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);
		// The climb moves along local up at a fixed 1.2 units per second. MovePosition still moves
		// the body even though all constraints are frozen.
		Vector3 direction = model.TransformDirection(0, 1.2f, 0);
		// the zombie has to be careful not to fall off the stair case so we need to stop rigid bodies constraints
		rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		rigidbody.MovePosition(rigidbody.position + direction * Time.deltaTime);
		model.animation.Stop(moveAnim.name);
		// play the "climbing ladder up" animation to replicate climbing
		model.animation.Play("Climbing_ladder_up");
	}
	
	// the method that brings the zombie to the starting point of the stair case and makes him walk slowly
	public void EnemySlowWalk()
	{
		// check if climbing animation has stopeed and then play the walk anim
		model.animation.Stop("Climbing_ladder_up");
		model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(walkPoint.position - model.position), Time.deltaTime* 9);
		model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);
		// The slow walk uses a fixed 5 units per second forward, not localSpeed.
		Vector3 direction = model.TransformDirection(0, 0, 5);
		rigidbody.MovePosition(rigidbody.position + direction * Time.deltaTime);
		// pay the walk anim
		model.animation.Play(moveAnim.name);
	}
	
	// the method that starts the attack from the start of the stair case
	public void Attack()
	{
		target = GameObject.Find("Player").transform;
		Vector3 dir = target.position - transform.position;   
		// Zeroing the x and z components drops the pitch and roll parts, so the enemy turns mainly
		// around the vertical axis toward the player.
		Quaternion look = Quaternion.LookRotation(dir * 2.0f);   
		look.x = 0;   
		look.z = 0;   
		transform.rotation = look;   
		// Shooting is started once and then repeats every 0.5 seconds, which sets the fire rate.
		// The flag is only cleared on pause or death.
		if (!isAttackAnimationStart)   
		{    
			// if the attack aniamtion didnot start the repeatng the anim to control fire rate   
			
			InvokeRepeating("Anim", 0, 0.5f);    
			isAttackAnimationStart = true;   
		}
		
	}
	// the method which stares the shooting
	public void Anim()
	{
		// instantiate muzzle flash
		GameObject flame;
		// The muzzle flash is spawned at the marker and lives for 0.07 seconds.
		flame = (GameObject)Instantiate(muzzelFlash, muzzelFlashPosition.transform.position, muzzelFlashPosition.transform.rotation);
		// destroy the same after 0.07 seconds
		Destroy(flame, 0.07f);

		
		// play the attack anim in layer 1
		model.animation.Stop(moveAnim.name);
		model.animation[attackAnim.name].layer = 1;
		model.animation.Play(attackAnim.name);
		// if the raycaster of the enemy hits the player, damage the player
		Vector3 direction = GameObject.Find("Player").transform.position - transform.position;
		RaycastHit hit;
		// Only a first hit on a collider tagged "Hit" reduces health. The ray is cast from the
		// enemy toward the object named "Player".
		if (Physics.Raycast(transform.position, direction, out hit) && hit.collider.tag == "Hit")
		{
			GameManager.playerHealth = GameManager.playerHealth - 0.1f;
			// make a reflection of the bullet in the incoming ray
			Vector3 trajectory = hit.point - transform.position;
			Vector3 bulletReflected = Vector3.Reflect(trajectory, hit.normal);
			Debug.DrawLine(transform.position, hit.point, Color.red);
			Debug.DrawRay(hit.point, bulletReflected, Color.green);
		}
		
		
		
	}
}
