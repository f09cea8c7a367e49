/*
 * Runs one shooting session in Unity: OnGUI draws the HUD each GUI event, turns presses on the
 * fire area into calls to BulletFire, and switches to the pause dialog or the death screen.
 * BulletFire limits the fire rate, counts rounds and triggers reloads, then calls OnColliderHit.
 * OnColliderHit casts a ray from the screen centre, and the tag of the collider it hits picks the
 * effect, the sound and any score change. A shot stores the frame number, and LateUpdate compares
 * it with the current frame so the muzzle flash shows for that frame only. The static isPause,
 * isSnipper and playerHealth can be read or set from any script, and the best score is kept in
 * PlayerPrefs under "bestScore".
 */
using System;
using System.Collections;
using UnityEngine;

[RequireComponent (typeof(CharacterController))]
[Serializable]
public class GameManager : MonoBehaviour
{
        public GameObject myadds;
	public GameObject pause;
	public GameObject killed;
	/// <summary>
	/// OnGUI sets this to true on every pass while not paused, and OnDeath clears it after spawning
	/// myadds, so that object is spawned once per death, not on every GUI event.
	/// </summary>
	public bool check1;

	public GameObject prefebFireEffect;
	public GameObject prefebTerrain;
	public GameObject metal;
	public GameObject smoke;
	public GameObject bloodSplash;
	public GameObject wood;
	public GameObject gunFireFlamePos;
	public GameObject gunFireFlame;
	public GameObject Regdoll;
	public GameObject LauncherRegdoll;
	public GameObject bloodEffect;
	public GameObject dust;
	public GameObject GunMachine;
	private GameObject fireEffect;
	public GameObject heliAudio;
	public GameObject explosion;
	private Vector2 touchDeltaPosition;
	/// <summary>
	/// Rounds left in the current burst. BulletFire stops firing at 0, and ReloadWeapon refills it
	/// to 30.
	/// </summary>
	private int playerGunBurst = 30;
	
	/// <summary>
	/// Whole-second time after which BulletFire may fire again. Because ReloadWeapon truncates
	/// Time.time, the wait runs from 3 to 4 seconds: at Time.time 10.7 it is set to 14, a 3.3
	/// second wait.
	/// </summary>
	private int timeReload;
	private int DFireTime;
	/// <summary>
	/// BulletFire checks this: firing needs a value of at least 0, and an automatic reload needs a
	/// value above 0.
	/// </summary>
	private int countReload = 90;
	public int[] enemyPower;
	/// <summary>
	/// Start assigns this to playerHealth, and DrawGamePlayGUI compares playerHealth with it to
	/// choose how the health bar is scaled.
	/// </summary>
	private int INITIAL_HEALTH = 1000;
	/// <summary>
	/// OnColliderHit fills this with its raycast, and the hit* methods read it, so they are only
	/// meaningful when called from OnColliderHit after a successful cast.
	/// </summary>
	public RaycastHit hit;

        [NonSerialized]
	public static bool isSnipper = false;
        [NonSerialized]
	public static bool isPause = false;
        [NonSerialized]
        public static float playerHealth = 1000;
	private bool isReloadSec;
	private bool istexFire = true;
	private bool isAdsPause = true;
	private bool isHealthFirstSoundPlay;
	private bool isHealthSecondSoundPlay;
	private bool isHealthThirdSoundPlay;
	private bool isHealthForthSoundPlay;
	private bool isFireButtonTexture;
	
	
	public AudioClip ReloadSound;
	public AudioClip FireSound;
	public AudioClip playerBurstSound;
	public AudioClip metalSound;
	public AudioClip concreteSound;
	public AudioClip shellSound;
	public AudioClip heliHitSound;
	public AudioClip woodSound;

	//voice sounds
	public AudioClip circleBackSound;
	public AudioClip ctAffirmSound;
	public AudioClip allQuietSound;
	public AudioClip anyoneSeeAnythingSound;
	public AudioClip nothingHappeningOverHereSound;

	public AudioClip ctEnemysSound;
	public AudioClip theresTooManyOfThemSound;
	public AudioClip ctInposSound;
	public AudioClip hit1EnemyDownSound;
	public AudioClip hit2GoodShotCommanderSound;
	public AudioClip hit3WellDoneSound;
	public AudioClip hit4TheActionsHereSound;
	public AudioClip hit5TheyWontGetAwaySound;

	public AudioClip powerThirtydownOhManSound;
	public AudioClip powerDownFityFireassisSound;
	public AudioClip powerDownSeventySound;
	public AudioClip powerDownNintyblowSound;
	public AudioClip buttonclick;
       
	public AudioClip explosionSound;
	//Ui variables
		
	float SW = Screen.width;
	float SH = Screen.height;
	
	
	public GUISkin guiSkin;
	
	Texture texsnipperPointer;
	Texture texPause;
	Texture texFire;
	Texture texSnipper;	
	
	Texture targetPointer;
	Texture clockBG;
	Texture clockFG;
	//Dialog
	Texture texResume;
	Texture texRestart;
	Texture texMenu;
	Texture texBG;
	Texture pauseTex;
	Texture gameoverTex;
	
	
	float clockFGMaxWidth;
	
	/// <summary>
	/// The health that the HUD bar, the crosshair and the death check use. It starts at 102 and
	/// follows playerHealth once playerHealth differs from INITIAL_HEALTH.
	/// </summary>
	float currentHealth ;
	
		
	
	public bool msgdisplay;
				
	
	int btnHealthX;
	int btnHealthY;
	int btnHealthWidth;
	int btnHealthHeight;
	
	
	public int WEAPON_GUN = 1;	
	public int SelWeapon;

	Rect rectFire;
	
	
	int score;
	int bestScore;
	public CharacterController character;
	public Renderer muzzleFlash;
	/// <summary>
	/// Starts at -10 so it never equals a real frame count, which keeps the muzzle flash off until
	/// the first shot.
	/// </summary>
	int m_LastFrameShot = -10;
        public int health = 500;
	
	public Headbobber script;
	
	
	
	
	
	 public bool isDeathAds = false;
	//heli mechanics
	public int heliEnemyHealth;
	/// <summary>
	/// Makes sure SmokeEffct is scheduled only once per session, however many times the helicopter
	/// is hit.
	/// </summary>
	bool isEffectStart = false;
	public GameObject smokeEffect;
	public GameObject heiSmokeEffect;

	 
	public bool check;
	
	public Rigidbody GOPos;
	public bool useGravity = false;	

	/// <summary>
	/// The WEAPON_GUN initializer runs before this body, so SelWeapon starts at 1.
	/// </summary>
	public GameManager()
	{
		SelWeapon = WEAPON_GUN;
	}

	public void Start(){		
		check=true;
		// The enemy bullet sound stays muted for two seconds, until Invoke calls Enemysound.
		GameObject.Find("Enemybulletsound").audio.mute = true;
		Invoke("Enemysound",2);
		muzzleFlash.enabled = false;
		// Fire hit area, tested against mouse and touch positions, whose y axis points up. A y of
		// SH - 0.9*SH places it near the bottom of the screen, close to where the fire texture is
		// drawn at GUI y 0.7*SH. With SH 720 the rect is at (SW-170.6, 72) and 155.5 pixels
		// square.
		rectFire = new Rect(SW-SH*0.237f,SH-SH*0.9f,SH*0.216f,SH*0.216f);
		// Must run before the next line, which reads clockFG.width.
		loadResources();
		isAdsPause = true;
		clockFGMaxWidth = clockFG.width;
		currentHealth = 102;
		
		playerHealth = INITIAL_HEALTH;
		bestScore = PlayerPrefs.GetInt("bestScore");
		
		btnHealthWidth = (int)(SH*0.332f);		
		btnHealthHeight = (int)(SH*0.043f);
		
		btnHealthX = (int)(SH*0.02f);
		btnHealthY = (int)(SH*0.02f);
		
		// Font sizes follow the screen height: with SH 720 the first two styles become 23 and 37
		// points.
		guiSkin.customStyles[0].fontSize = (int)(SH*0.032f);
		guiSkin.customStyles[1].fontSize = (int)(SH*0.052f);
		guiSkin.customStyles[2].fontSize = (int)(SW*0.035f);
		
		isPause = false;
		// Any stored value other than "False", including a missing key, is rewritten as "True",
		// and the sound stays on.
		if(PlayerPrefs.GetString("SoundOn")=="False")
			AudioListener.volume = 0;
		else
		{
			PlayerPrefs.SetString("SoundOn", "True");
			AudioListener.volume = 1;
		}
	}
	
	/// <summary>
	/// Called only by name through Invoke in Start, so renaming it stops the unmute.
	/// </summary>
	public  void Enemysound()
	{
				GameObject.Find("Enemybulletsound").audio.mute = false;
	}
	
	
	public void PlayFirstVoiceSound()
	{
		audio.PlayOneShot(circleBackSound,1);
	}
	public void PlaySeconVoiceSound()
	{
		audio.PlayOneShot(ctAffirmSound,1);
	}
	
	
	public void PlayThirdVoiceSound()
	{
				audio.PlayOneShot(allQuietSound,1);
	}
	public void PlayForthVoiceSound()
	{
				audio.PlayOneShot(anyoneSeeAnythingSound,1);
	}
	public void PlayFithVoiceSound()
	{
				audio.PlayOneShot(nothingHappeningOverHereSound,1);
				
	}
	public void PlaySixthVoiceSound()
	{
				audio.PlayOneShot(ctEnemysSound,1);
	}
	
	public void loadResources()
	{
		texPause = (Texture) Resources.Load("texPause", typeof(Texture));
		texFire = (Texture) Resources.Load("texFire", typeof(Texture));		
		texSnipper = (Texture) Resources.Load("texSnipper", typeof(Texture));
	
		targetPointer = (Texture) Resources.Load("texTargetPointer", typeof(Texture));
		clockBG = (Texture) Resources.Load("clockBG", typeof(Texture));
		clockFG = (Texture) Resources.Load("clockFG", typeof(Texture));
		
		texResume = (Texture) Resources.Load("texResume", typeof(Texture));
		texRestart = (Texture) Resources.Load("texRestart", typeof(Texture));
		texMenu = (Texture) Resources.Load("texMenu", typeof(Texture));
		
		texBG = (Texture) Resources.Load("texBG", typeof(Texture));
		texsnipperPointer = (Texture) Resources.Load("snipper", typeof(Texture));
		
		pauseTex = (Texture) Resources.Load("bg", typeof(Texture));
		
		gameoverTex = (Texture) Resources.Load("Game_Over", typeof(Texture));
	}
	
	
	/// <summary>
	/// Runs after every Update, so the flash is on only in the frame in which BulletFire set
	/// m_LastFrameShot.
	/// </summary>
	public void LateUpdate ()
	{
		if( m_LastFrameShot == Time.frameCount )
			muzzleFlash.enabled = true;
		else
			muzzleFlash.enabled = false;
	}
	
	
	#region Game Update

	
	
	
	public void Update(){
		
		// Compares against the stored best score, which OnDeath raises only after death. The check
		// flag limits the two-second "new high score" message to once per scene.
		if(score>PlayerPrefs.GetInt("bestScore")&&check){
			msgdisplay = true;
			StartCoroutine(wait());
			check = false;
		}
		
		// Pins the Player object's local height every frame, whatever else moved it.
		Vector3 pos = GameObject.Find("Player").transform.localPosition;
		pos.y = 7.934039f;
		GameObject.Find("Player").transform.localPosition = pos;
				
	}
	#endregion
	
	public void Explosion(){
		AudioSource.PlayClipAtPoint(explosionSound, transform.position);
	}
	public void OnDeath()
	{
        // OnGUI calls this on every GUI event after death, so it keeps redrawing the death screen
        // until a button loads another scene.
        if (check1)
        {
                Instantiate(myadds, transform.position, transform.rotation);
                check1 = false;
        }
		GUI.DrawTexture(new Rect(0,0,SW,SH), texBG);
				
		// The best score read in Start is overwritten only by a higher score, the first time this
		// runs after death. Later passes find score equal to bestScore and skip the write.
		if(score > bestScore){
			bestScore = score;
			PlayerPrefs.SetInt("bestScore",bestScore);
			PlayerPrefs.Save();
		}
		heliAudio.SetActive(false);        
        guiSkin.customStyles[0].fontSize = Screen.width/15;
		GUI.DrawTexture(new Rect(SW*0.242f, SH*0.25f, SW*0.5f, SH*0.5f), gameoverTex);
		
		// Restart loads scene index 2, and the menu button below loads index 1; both hide the
		// killed overlay first.
		if(GUI.Button(new Rect(SW*0.405f, SH*0.3f, SW*0.5f, SH*0.25f), texRestart, guiSkin.customStyles[0])){
			PlayButtonSound();
			killed.SetActive(false);
			Application.LoadLevel(2);
						
		}
		if(GUI.Button(new Rect(SW*0.405f, SH*0.45f, SW*0.5f, SH*0.25f), texMenu, guiSkin.customStyles[0])){
			PlayButtonSound();
			killed.SetActive(false);
			Application.LoadLevel(1);
		}		
	}
	
	/// <summary>
	/// Coroutine started by Update that hides the high-score message after two seconds.
	/// </summary>
	public IEnumerator wait(){
		yield return new WaitForSeconds(2);
		msgdisplay = false;
	}
	
	
	public  void shake()
	{
		// The int overload of Random.Range excludes its upper bound and returns 0, 1 or 2, so the
		// Headbobber is enabled one time in three. Nothing here disables it again.
		int rate = UnityEngine.Random.Range(0, 3);
		if(rate == 1)	
		{
			script.enabled = true;
		}
	}
	
	#region OnGUI
	/// <summary>
	/// The order of steps matters: the score labels and crosshair come first, then the gameplay
	/// controls or the pause dialog, then the pause button, and last the death check. The death
	/// check sets isPause, which turns off the gameplay controls on the next pass.
	/// </summary>
	public void OnGUI(){
		
		
		if(msgdisplay)
			GUI.Label(new Rect(SH*0.35f, SH*0.44f, SH*0.2f, SH*0.2f), "Congratulations..New High Score!!  "+score, guiSkin.customStyles[2]);
		
		
		GUI.skin = guiSkin;
		GUI.Label(new Rect(SH*0.01f, SH*0.2f, SH*0.2f, SH*0.2f), "Score : "+score, guiSkin.customStyles[2]);
		GUI.Label(new Rect(SH*0.01f, SH*0.25f, SH*0.2f, SH*0.2f), "Best : "+PlayerPrefs.GetInt("bestScore"), guiSkin.customStyles[2]);

		if(currentHealth > 0 && !isSnipper)
			GUI.DrawTexture(new Rect(SW/2-targetPointer.width/3.7f, SH/2-targetPointer.height/3.4f, targetPointer.width/2, targetPointer.height/2), targetPointer);
		
		if(!isPause){
				check1 = true;
				DrawGamePlayGUI();
		}
		
		if(isPause && !(currentHealth <= 0)){						
			heliAudio.SetActive(false);	
			audio.Stop();
			DrawPauseDialog();
		}
                
		// Pausing silences the whole AudioListener. PlayButtonSound turns it back on only when
		// SoundOn is "True".
		if(GUI.Button(new Rect(SW-SH*0.2f, SH*0.1f, SH*0.2f, SH*0.2f), texPause, guiSkin.customStyles[0])){
			isPause=true;
                if (Application.platform != RuntimePlatform.WindowsEditor)
                {
                        Instantiate(myadds, transform.position, transform.rotation);
                }
		
			AudioListener.volume =0;
		}
		
		// Reached once health has dropped to zero or below. It forces pause and mute every pass
		// before drawing the death screen.
		if(!(currentHealth > 0)){
			killed.SetActive(true);
			isPause = true;
			AudioListener.volume =0;
			OnDeath();
		}
		
		
		
	}
	
	#endregion
	/// <summary>
	/// Shown only while isPause is set and health is left. Resume clears isPause, which brings back
	/// DrawGamePlayGUI on the next pass.
	/// </summary>
	public void DrawPauseDialog(){
		pause.SetActive(true);
		GUI.DrawTexture(new Rect(0,0,SW,SH), texBG);
		GUI.DrawTexture(new Rect(SW*0.242f, SH*0.24f, SW*0.5f, SH*0.5f), pauseTex);
				
		 GUI.DrawTexture(new Rect(SW-SH*0.237f, SH*0.7f, SH*0.216f, SH*0.216f), texFire);
		
		guiSkin.customStyles[0].fontSize = Screen.width/15;
		if(GUI.Button(new Rect(SW*0.405f, SH*0.3f, SW*0.5f, SH*0.25f), texResume, guiSkin.customStyles[0])){
			isPause = false;
			pause.SetActive(false);
			heliAudio.SetActive(true);
			isAdsPause = true;		
			PlayButtonSound();	
			
		}
		if(GUI.Button(new Rect(SW*0.405f, SH*0.42f, SW*0.5f, SH*0.25f), texMenu, guiSkin.customStyles[0])){
			PlayButtonSound();
			pause.SetActive(false);
			Application.LoadLevel(1);
		}
		if(GUI.Button(new Rect(SW*0.405f, SH*0.52f, SW*0.5f, SH*0.25f), texRestart, guiSkin.customStyles[0])){
			PlayButtonSound();
			pause.SetActive(false);
			Application.LoadLevel(2);
		}
		
	}
	
	/// <summary>
	/// Also restores the listener volume that pausing set to 0. The click is played twice: once as
	/// a one-shot at this position and once on this object's own AudioSource.
	/// </summary>
	public void PlayButtonSound(){
		if(PlayerPrefs.GetString("SoundOn")=="True"){
			AudioListener.volume =1;
			AudioSource.PlayClipAtPoint(buttonclick, transform.position);
			audio.PlayOneShot(buttonclick,1);
		}
	}

	
	/// <summary>
	/// Draws the game play GUI.
	/// </summary>
	public void DrawGamePlayGUI(){
		
		float fillHealth = 0;
		
		// While playerHealth is still INITIAL_HEALTH the bar width scales currentHealth by 1/100.
		// With SH 720, btnHealthWidth is 239, so the start value of 102 gives 1.02 * 194.3, about
		// 198 pixels.
		if(playerHealth ==INITIAL_HEALTH)
                        fillHealth = (currentHealth/100)*(btnHealthWidth/1.23f);
               else {
                       // Once playerHealth drops, it overwrites currentHealth, and the bar then
                       // scales by 1/1000.
                       currentHealth = playerHealth;
                       fillHealth = (currentHealth / 1000) * (btnHealthWidth / 1.23f);
               }
		
		
		// The height is negative (1 - 1.6 = -0.6 times btnHealthHeight), so the fill grows upward
		// from y = 10 * btnHealthY. With SH 720 it spans about y 121 to 140, inside the background
		// strip at 112 to 143.
		GUI.DrawTexture(new Rect(SH*0.07f , btnHealthY+btnHealthY*9 , fillHealth, btnHealthHeight-btnHealthHeight*1.6f), clockFG );
		GUI.DrawTexture(new Rect(btnHealthX , btnHealthY*8 , btnHealthWidth, btnHealthHeight), clockBG );
		
		
		if(!isPause && currentHealth > 0){
			
			// The field of view is set on every pass: 10 in scope mode, with the scope overlay
			// stretched over the screen, and 40 otherwise.
			if(isSnipper){
				camera.fieldOfView = 10;
				GUI.DrawTexture(new Rect(0,0,SW,SH), texsnipperPointer, ScaleMode.StretchToFill);
			}else{
				camera.fieldOfView = 40;
			}
			
			
			if(GUI.Button(new Rect(SW-SH*0.146f, SH*0.401f, SH*0.128f, SH*0.128f), texSnipper, guiSkin.customStyles[0])){
				isSnipper = !isSnipper;
			}
			
			
			// In the Windows editor the mouse stands in for touch; on other platforms each touch
			// is tested against rectFire.
			if(Application.platform == RuntimePlatform.WindowsEditor){
				if(rectFire.Contains(Input.mousePosition) && Input.GetMouseButton(0)){
					 GUI.DrawTexture(new Rect(SW-SH*0.237f-5, SH*0.7f-5, SH*0.236f, SH*0.236f), texFire);
					BulletFire();
				}else{
					 GUI.DrawTexture(new Rect(SW-SH*0.237f, SH*0.7f, SH*0.216f, SH*0.216f), texFire);
				}	
			}else{
			 // Each touch inside the area calls BulletFire, so two fingers give two calls in one
			 // frame; BulletFire's checks still decide whether each one fires.
			 for(int i=0; i<Input.touchCount;i++)
			 {
			 	if(rectFire.Contains(Input.GetTouch(i).position) && Input.touchCount > 0){
					
					BulletFire();
				}
			 }
	
			  	
				// The flag is only ever set to true, so the enlarged texture is drawn on the first
				// pass alone and the normal size after that.
				if(!isFireButtonTexture){
			  			isFireButtonTexture = true;
						 GUI.DrawTexture(new Rect(SW-SH*0.237f-5, SH*0.7f-5, SH*0.236f, SH*0.236f), texFire);
				}else{
					 GUI.DrawTexture(new Rect(SW-SH*0.237f, SH*0.7f, SH*0.216f, SH*0.216f), texFire);
				}
			}
		}
	}
	
	
	public void BulletFire()
	{
		// A shot needs four things at once: the reload time has passed, countReload is not
		// negative, rounds are left, and the gun animation has stopped. The last condition limits
		// the fire rate to the length of the Fire and Reload clips.
		if(Time.time>timeReload && countReload >=0 && playerGunBurst > 0 && !GunMachine.animation.isPlaying)
	
		{
			
			
			m_LastFrameShot = Time.frameCount;
			
			AudioSource.PlayClipAtPoint(FireSound, transform.position);	
		
			audio.PlayOneShot(shellSound);
		    GunMachine.animation.Play("Fire");
			if(playerGunBurst > 0){
				playerGunBurst--;
				
			}
			
			
			// The thirtieth shot takes the burst to 0 and reloads at once, so the burst is usually
			// refilled within the same call.
			if(Time.time>timeReload && playerGunBurst <= 0 && countReload > 0){
				ReloadWeapon();
			}
			
			OnColliderHit(); 
		
	}
	
		// Plays the empty-gun sound only when no refill happened. Truncating Time.time spaces the
		// plays by up to a second: at 5.8 the next may play after 6.0.
		if(playerGunBurst <=0 && Time.time>DFireTime){
			DFireTime =(int) Time.time +1;
			AudioSource.PlayClipAtPoint(playerBurstSound, transform.position);			
		}
	}
	
	
	public void ReloadWeapon()
	{
		AudioSource.PlayClipAtPoint(ReloadSound, transform.position);
		
		GunMachine.animation.Play("Reload"); 
		// Firing is blocked until this whole-second time; because of the truncation the actual
		// wait is 3 to 4 seconds.
		timeReload = (int)Time.time + 4;
		isReloadSec = true;
		countReload -= 0;
		playerGunBurst = 30;
	}
	
	
	public void OnColliderHit()
	{
		
		// Casts a ray from the centre of Camera.main's viewport, matching the crosshair. A miss
		// produces nothing, and any tag not listed below gets the terrain dust and the concrete
		// sound.
		Ray ray = Camera.main.ViewportPointToRay(new Vector3 (0.5f, 0.5f, 0));

		if (Physics.Raycast(ray, out hit))
		{	
			string tag = hit.collider.tag;
			if(tag == "Enemy1"){
				hitEnemy1();	
				
			} 
			 else if(tag == "Enemy2"){
				
				hitEnemy2();	
			} 
			else if(tag=="Enemy3"){
				
				hitEnemy3();	
				
			}
			else if(tag=="TowerEnemy"){
				hitTowerEnemy();
				
			}
			else if(tag=="HeliEnmies"){
				HitHeliEnemy();
				
				bloodEffect = (GameObject)Instantiate(bloodSplash, hit.point, transform.rotation);
				Destroy(bloodEffect, 1);
			}
			else if(tag=="Container"){
				GameObject metalEffect = (GameObject)Instantiate(metal, hit.point, transform.rotation);
				Destroy(metalEffect,1);
				AudioSource.PlayClipAtPoint(metalSound, transform.position);
				
			}
			else if(tag == "HeliEffct"){
				
				// The helicopter smoke is turned on two seconds after the first hit on this tag,
				// and only once.
				if(!isEffectStart){
					isEffectStart = true;
					Invoke("SmokeEffct",2f);
				}
				
				GameObject sparkEffect = (GameObject)Instantiate(heiSmokeEffect, hit.point, transform.rotation);
				Destroy(sparkEffect,1f);
				AudioSource.PlayClipAtPoint(metalSound, transform.position);
				
			}
			else if(tag == "Sandbags"){
				GameObject sparkEffect = (GameObject)Instantiate(dust, hit.point, transform.rotation);
				Destroy(sparkEffect,1);
			}
			else if(tag == "HeliPad"){
				
				GameObject rockEffect = (GameObject)Instantiate(prefebTerrain, hit.point, transform.rotation);
				Destroy(rockEffect,1);	
				AudioSource.PlayClipAtPoint(concreteSound, transform.position);
				
			}
			else if(tag == "WoodenTower"){
				
				GameObject woodEffect = (GameObject)Instantiate(wood, hit.point, transform.rotation);
				Destroy(woodEffect,1);	
				
				AudioSource.PlayClipAtPoint(woodSound, transform.position);
				
			}
			else
			{
				GameObject rockEffect = (GameObject)Instantiate(prefebTerrain, hit.point, transform.rotation);
				Destroy(rockEffect,1);	
				AudioSource.PlayClipAtPoint(concreteSound, transform.position);
			}
			
			
		}
		
		
		
	}
	
	/// <summary>
	/// Adds 10 points and plays one of three voice lines at random. The ragdoll replaces the enemy,
	/// which is destroyed at once; the ragdoll is removed after 4 seconds.
	/// </summary>
	public void hitEnemy1()
	{
		fireEffect = (GameObject)Instantiate(prefebFireEffect, hit.point, transform.rotation);
		Destroy(fireEffect,0.25f);
		
		hit.collider .gameObject.animation["MRG_Fire_squat"].layer = 1;
		hit.collider .gameObject.animation.Play("MRG_Fire_squat");
		
		
		
		int voiceRate = UnityEngine.Random.Range(0, 3);
		score +=10;
		if(voiceRate == 0)
			AudioSource.PlayClipAtPoint(hit1EnemyDownSound, transform.position);
		
		else if(voiceRate == 1)
			AudioSource.PlayClipAtPoint(hit2GoodShotCommanderSound, transform.position);
		
		else
			AudioSource.PlayClipAtPoint(hit3WellDoneSound, transform.position);
		
		GameObject deadEffect = (GameObject) Instantiate(LauncherRegdoll, hit.point, hit.transform.rotation);
		
		bloodEffect = (GameObject)Instantiate(bloodSplash, hit.point, transform.rotation);
		Destroy(bloodEffect, 1); 
		
		Destroy(hit.collider.gameObject);
		Destroy(deadEffect, 4);
		
	}
	
	/// <summary>
	/// Same scoring as hitEnemy1, but the enemy is destroyed after 0.1 seconds, and the regular
	/// ragdoll prefab is used.
	/// </summary>
	public void hitEnemy2()
	{
		Debug.DrawRay(transform.position, hit.point, Color.green);
		
		fireEffect = (GameObject)Instantiate(prefebFireEffect, hit.point, transform.rotation);
		Destroy(fireEffect,0.25f);
		
		int voiceRate = UnityEngine.Random.Range(0, 3);
		score +=10;
		if(voiceRate == 0)
			AudioSource.PlayClipAtPoint(hit1EnemyDownSound, transform.position);
		else if(voiceRate == 1)
			AudioSource.PlayClipAtPoint(hit2GoodShotCommanderSound, transform.position);
		else
			AudioSource.PlayClipAtPoint(hit3WellDoneSound, transform.position);
		
		
		GameObject deadEffect = (GameObject) Instantiate(Regdoll, hit.point, hit.transform.rotation);
		
		bloodEffect = (GameObject)Instantiate(bloodSplash, hit.point, transform.rotation);
		Destroy(bloodEffect,1);
		Destroy(hit.collider.gameObject, 0.1f);
		Destroy(deadEffect, 4);
	}
	
	public void hitEnemy3()
	{
		Debug.DrawRay(transform.position, hit.point, Color.green);
				
		fireEffect = (GameObject)Instantiate(prefebFireEffect, hit.point, transform.rotation);
		Destroy(fireEffect,0.25f);
		
			
		// The score is added only if the death clip is not already playing, so further hits during
		// the one-second delay before the Destroy earn nothing.
		if(!hit.collider.gameObject.animation.IsPlaying("Daying_on_back")){
			
			int voiceRate = UnityEngine.Random.Range(0, 3);
			score +=10;
			if(voiceRate == 0)
				AudioSource.PlayClipAtPoint(hit1EnemyDownSound, transform.position);
			else if(voiceRate == 1)
				AudioSource.PlayClipAtPoint(hit2GoodShotCommanderSound, transform.position);
			else
				AudioSource.PlayClipAtPoint(hit3WellDoneSound, transform.position);
			
			
		}
		
		// Layer 4 lets the death clip override clips on lower layers.
		hit.collider .gameObject.animation["Daying_on_back"].layer = 4;
		hit.collider .gameObject.animation.Play("Daying_on_back");
		
	
		
		bloodEffect = (GameObject)Instantiate(bloodSplash, hit.point, transform.rotation);
        Destroy(bloodEffect,1);
		Destroy(hit.collider.gameObject, 1f);
	}
	
	/// <summary>
	/// Same steps as hitEnemy3, used for the "TowerEnemy" tag.
	/// </summary>
	public void hitTowerEnemy()
	{
		Debug.DrawRay(transform.position, hit.point, Color.green);
				
		fireEffect = (GameObject)Instantiate(prefebFireEffect, hit.point, transform.rotation);
		Destroy(fireEffect,0.25f);
		
			
		if(!hit.collider.gameObject.animation.IsPlaying("Daying_on_back")){
			
			int voiceRate = UnityEngine.Random.Range(0, 3);
			score +=10;
			if(voiceRate == 0)
				AudioSource.PlayClipAtPoint(hit1EnemyDownSound, transform.position);
			else if(voiceRate == 1)
				AudioSource.PlayClipAtPoint(hit2GoodShotCommanderSound, transform.position);
			else
				AudioSource.PlayClipAtPoint(hit3WellDoneSound, transform.position);
			
			
		}
		
		hit.collider .gameObject.animation["Daying_on_back"].layer = 4;
		hit.collider .gameObject.animation.Play("Daying_on_back");
		
	
		
		bloodEffect = (GameObject)Instantiate(bloodSplash, hit.point, transform.rotation);
        Destroy(bloodEffect,1);
		Destroy(hit.collider.gameObject, 1f);
	}
	
	/// <summary>
	/// Each hit increases the shared counter. On the fifth hit it adds 30 points, unless the squat
	/// death is already playing, plays that clip at 0.7 speed on layer 3, and destroys the target
	/// 1.5 seconds later. OnColliderHit spawns the blood splash after this returns.
	/// </summary>
	public void HitHeliEnemy()
	{
		
		fireEffect = (GameObject)Instantiate(prefebFireEffect, hit.point, transform.rotation);
		Destroy(fireEffect,0.25f);
		heliEnemyHealth++;
		
		if(heliEnemyHealth == 5){
			
			if(!hit.collider.animation.IsPlaying("Daying_squat")){
				Destroy(bloodEffect, 1);
				score +=30;
			}

		
			hit.collider .gameObject.animation["Daying_squat"].speed = 0.7f;
			hit.collider .gameObject.animation["Daying_squat"].layer = 3;
			hit.collider .gameObject.animation.Play("Daying_squat");
			
           
			Destroy(hit.collider.gameObject, 1.5f); 
			heliEnemyHealth = 0;
		}
		
		
	}
	
	/// <summary>
	/// Called only by name through Invoke in OnColliderHit, so renaming it would stop the smoke
	/// from appearing.
	/// </summary>
	public void SmokeEffct(){
		smokeEffect.SetActive(true);
	}
	
	public void Main(){
		
	}
}
