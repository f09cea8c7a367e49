using UnityEngine;

[System.Serializable]
public class StairSoldierAI : MonoBehaviour
{
	public float attackDist = 0.1f;
	// attack distance of the zombie
	public float runDistance = 0.1f;
	// distance to run on the stair
	public Transform player;
	// reference to player
	public Transform player2;
	// reference to player
	public Transform target;
	// reference to hiTarget object on the player
	public Transform checkHitByEnemy;
	// used while raycasting
	public AnimationClip moveAnim;
	// animation for moving
	public AnimationClip attackAnim;
	// animation for attacking
	public AnimationClip idleAnim;
	// animation for idle
	public AnimationClip runAnim;
	// animation for running

	public AudioClip zombieFootStep;
	public AudioClip zombieAttack1;
	public AudioClip zombieAttack2;

	

	public Transform model;
	private float tempspeed;
	public float localSpeed = 0.8f;
	public GameManager pauseCheck;
	public GameManager gameManager_var;
	public bool climbUp=true;

	public GameObject flame;
	public GameObject rocketPostion;

	public Transform posGo;
	//this function is called on the frame when the script is enabled just before any of the Update methods is called the first time.

	public void Start()
	{
		// The move animation loops while running or climbing. The attack animation plays once per
		// shot.
		tempspeed = localSpeed;
		model.animation[moveAnim.name].wrapMode = WrapMode.Loop;
		model.animation[attackAnim.name].wrapMode = WrapMode.Once;
	}

	//this function is called every frame, if the MonoBehaviour is enabled.
	public void Update()
	{
		

		// check if the game is paused or over then return
		if (GameManager.isPause)
		{
			model.animation.Stop();
			return;
		}
		// With no health left the soldier idles in place, and nothing below runs.
		if (GameManager.playerHealth<=0)
		{
			model.animation.Play(idleAnim.name);
			return;
		}
		// check if we have reached the end of the storied tower then enable walk ai
		if (Vector3.Distance(model.position, player.position) > attackDist && climbUp)
		{
			// check if the 1st stair soldier is dead then stand still
			if (model.animation.IsPlaying("Daying_on_belt") || model.animation.IsPlaying("Daying_squat") || model.animation.IsPlaying("Daying_on_back"))
			{
				// A dying soldier gets gravity and a push along world -X so the body drops off the
				// tower instead of standing.
				model.rigidbody.useGravity = true;
				model.rigidbody.AddForce(-10, 0, 0);
				model.animation.Stop(moveAnim.name);
			}
			else
			{
				model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(player.position - model.position), Time.deltaTime* 9);
				model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);
				// The direction is the model's local up axis, so this step climbs. At localSpeed
				// 0.8 it rises 0.8 units per second.
				Vector3 direction = model.TransformDirection(0, localSpeed, 0);
				rigidbody.MovePosition(rigidbody.position + direction * Time.deltaTime);
				model.animation.Play(moveAnim.name);
			}
		}
		
		print (Vector3.Distance(model.position, player.position));
		// Within attackDist, climbUp is latched false. Climbing never resumes even if the player
		// later moves out of range.
		if(Vector3.Distance(model.position, player.position) <= attackDist)
		{
			print("ScndPos");
			climbUp=false;
			// stop walking
			model.animation.Stop(moveAnim.name);
			model.animation.Play(idleAnim.name);
		}
	}
	
	

	
	public void Attack()
	{
		GameObject flameObject = null;
		// check if the attack animation is playing
		if (!model.animation.IsPlaying(attackAnim.name)
			&& !model.animation.IsPlaying("Daying_on_belt")
			&& !model.animation.IsPlaying("MRG_Daying_squat")
			&& !model.animation.IsPlaying("Daying_squat"))
		{
			// No flame is spawned while an attack or dying animation is already playing. This
			// keeps a new flash from starting on top of an unfinished shot.
			flameObject=(GameObject)Instantiate(flame, posGo.transform.position, posGo.transform.rotation);
		}
		
		// switch off constantly running anim
		model.animation[attackAnim.name].layer = 1;
		// play attack anim
		model.animation.Play(attackAnim.name);
		Destroy (flameObject, 0.07f);
		animation.CrossFade(idleAnim.name, 0.2f);
		model.animation.Stop(idleAnim.name);
		
		// create a vector between enemy and checkHit target
		Vector3 direction = checkHitByEnemy.transform.position - transform.position;
		
		// declare a local variable for raycasthit
		RaycastHit hit;
		
		// check if we hit any object tagged Player
		int randomPick = Random.Range(0, 5);
		// Only a first hit on a collider tagged "Player" does damage. Any object between the
		// soldier and checkHitByEnemy blocks the shot.
		if (Physics.Raycast(transform.position, direction, out hit) && hit.collider.tag == "Player")
		{
			// assign full damage to player
			GameManager.playerHealth = GameManager.playerHealth - 0.08f;
			// find the vector for incoming trajectory
			Vector3 trajectory = hit.point - transform.position;
			// find the reflect vector of the incoming trajectory
			Vector3 bulletReflected = Vector3.Reflect(trajectory, hit.normal);
			// Gizmo the reflection for testing and debug
			Debug.DrawLine(transform.position, hit.point, Color.red);
			Debug.DrawRay(hit.point, bulletReflected, Color.green);
		}
	}
}
