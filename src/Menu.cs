using UnityEngine;

[System.Serializable]
public class Menu : MonoBehaviour
{
	private Texture2D mainMenuBtnBG;
	private Texture missionBtn;
	private Texture settingBtn;
	private Texture settingTex;
	private Texture startBtn;
	private Texture instructionBG;
	private Texture backText;
	private Texture musicOnText;
	private Texture musicOffText;
	private Texture texShare;
	private Texture texApp;
	private Texture texSoundOn;
	private Texture texSoundOff;
	private Texture texTitle;
	private Texture texBG;
	private Texture texQuit;
	private Texture texTryMe;
	private Texture menuTex;
	private Texture okTex;
	public AudioClip buttonClick;
	public GameObject MenuAudio;
	[System.NonSerialized]
	public static bool isQuit;
	bool Setting;
	bool istexTryMe = true;
	private float SW;
	private float SH;
	Rect rectTryMe;

	public GUISkin mySkin;

	public void Start()
	{
		SW = Screen.width;
		SH = Screen.height;
		rectTryMe  = new Rect(0, Screen.height - (Screen.height*0.256f), (Screen.height*0.256f), (Screen.height*0.256f));
		if (PlayerPrefs.GetString("MusicOn") == "False")
		{
			PlayerPrefs.SetString("MusicOn", "False");
			PlayerPrefs.Save();
			MenuAudio.SetActive(false);
		}
		else
		{
			PlayerPrefs.SetString("MusicOn", "True");
			PlayerPrefs.Save();
			MenuAudio.SetActive(true);
		}
		if (PlayerPrefs.GetString("SoundOn") == "False")
		{
			PlayerPrefs.SetString("SoundOn", "False");
			PlayerPrefs.Save();
		}
		else
		{
			PlayerPrefs.SetString("SoundOn", "True");
			PlayerPrefs.Save();
		}
		AudioListener.volume = 1;
		LoadMyResources();
		    
	}
	
	
	
	public void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			isQuit = !isQuit;
		}

		if(PlayerPrefs.GetString("MusicOn") == "True")
		   MenuAudio.gameObject.SetActive(true);
		
		if(PlayerPrefs.GetString("MusicOn") == "False")
		   MenuAudio.gameObject.SetActive(false);
		  
	}

	public void OnGUI()
	{
		GUI.skin = mySkin;
		
		GUI.DrawTexture(new Rect(0, 0, SW, SH), menuTex);
		if (isQuit == true)
		{
			GUI.DrawTexture(new Rect(0, 0, SW, SH), texBG);
			GUI.DrawTexture(new Rect(SW * 0.25f, SH * 0.3f, SW * 0.5f, SH * 0.421f), texQuit);
			if (GUI.Button(new Rect((SW * 0.26f), ((SH * 0.3f) + (SH * 0.28f)), (SH * 0.25f), SH * 0.13f), string.Empty, mySkin.customStyles[0]))
			{
				Application.Quit();
			}
			if (GUI.Button(new Rect((SW * 0.26f) + (SW * 0.335f), ((SH * 0.3f) + (SH * 0.28f)), (SH * 0.25f), SH * 0.13f), string.Empty, mySkin.customStyles[0]))
			{
				isQuit = false;
			}
		}
		else
		{
		    if(istexTryMe)
			    GUI.DrawTexture(new Rect(0, 0, Screen.height*0.256f,  Screen.height* 0.256f), texTryMe);
			
			if(rectTryMe.Contains(Input.mousePosition) && Input.GetMouseButton(0) && istexTryMe)
			{
			     istexTryMe = false;
#if !UNITY_WP8
			    if(Application.platform != RuntimePlatform.WindowsEditor)
				    Share.leadBoltWall();
#endif				
			}
			else if(!Input.GetMouseButton(0))
				istexTryMe = true;
			
			
			if (!Setting)
			{
				if (GUI.Button(new Rect(SW * 0.70f, SH * 0.25f, SW * 0.20f, SH * 0.1f), missionBtn, mySkin.customStyles[0]))
				{
					PlayButtonSound();
					Application.LoadLevel(2);
				}
				if (GUI.Button(new Rect(SW * 0.70f, SH * 0.40f, SW * 0.20f, SH * 0.1f), settingBtn, mySkin.customStyles[0]))
				{
					PlayButtonSound();
				    Setting=true;
				}
				if (GUI.Button(new Rect(SW * 0.70f, SH * 0.55f, SW * 0.20f, SH * 0.1f), texShare, mySkin.customStyles[0]))
				{
					PlayButtonSound();
				}
				if (GUI.Button(new Rect(SW * 0.70f, SH * 0.70f, SW * 0.20f, SH * 0.1f), texApp, mySkin.customStyles[0]))
				{
					PlayButtonSound();
				}
			}
			if (Setting == true)
			{
				GUI.DrawTexture(new Rect(0, 0, SW, SH), texBG);
				GUI.DrawTexture(new Rect(SW * 0.242f, SH * 0.25f, SW * 0.5f, SH * 0.5f), settingTex);
				
				if (PlayerPrefs.GetString("MusicOn") == "True")
				{
					if (GUI.Button(new Rect(SW * 0.35f, SH * 0.37f, SW * 0.31f, SH * 0.1f), musicOnText, mySkin.customStyles[0]))
					{
						MenuAudio.SetActive(false);
						PlayerPrefs.SetString("MusicOn", "False");
						PlayerPrefs.Save();
					}
				}
				else
				{
					if (GUI.Button(new Rect(SW * 0.35f, SH * 0.37f, SW * 0.31f, SH * 0.1f), musicOffText, mySkin.customStyles[0]))
					{
						MenuAudio.SetActive(true);
						PlayerPrefs.SetString("MusicOn", "True");
						PlayerPrefs.Save();
					}
				}

				if (PlayerPrefs.GetString("SoundOn") == "True")
				{
					if (GUI.Button(new Rect(SW * 0.35f, SH * 0.4852f, SW * 0.31f, SH * 0.1f), texSoundOn, mySkin.customStyles[0]))
					{
						PlayerPrefs.SetString("SoundOn", "False");
						PlayerPrefs.Save();
					}
				}
				else
				{
					if (GUI.Button(new Rect(SW * 0.35f, SH * 0.4852f, SW * 0.31f, SH * 0.1f), texSoundOff, mySkin.customStyles[0]))
					{
						PlayerPrefs.SetString("SoundOn", "True");
						PlayerPrefs.Save();
					}
				}
				if (GUI.Button(new Rect((SW * 0.432f), SH * 0.6f, SW * 0.15f, SH * 0.1f), okTex, mySkin.customStyles[0]))
				{
					PlayButtonSound();
					Setting = false;
				}
				
			}
		}
	}
		
	
	
	public void PlayButtonSound()
	{
		if (PlayerPrefs.GetString("SoundOn") == "True")
		{
			AudioSource.PlayClipAtPoint(buttonClick, transform.position);
			audio.PlayOneShot(buttonClick);
		}
	}
   
	public void LoadMyResources()
	{
	
		mainMenuBtnBG = (Texture2D)Resources.Load("buttonsBg", typeof(Texture2D));
		missionBtn = (Texture)Resources.Load("Play_Btn", typeof(Texture));
		settingBtn = (Texture)Resources.Load("Setting_Btn", typeof(Texture));
		settingTex = (Texture)Resources.Load("Setting_Bg", typeof(Texture));
		instructionBG = (Texture)Resources.Load("instructionBG", typeof(Texture));
		musicOnText = (Texture)Resources.Load("Music_on_Btn", typeof(Texture));
		musicOffText = (Texture)Resources.Load("Music_off_Btn", typeof(Texture));
		texShare = (Texture)Resources.Load("Share_Btn", typeof(Texture));
		texApp = (Texture)Resources.Load("More_Apps_Btn", typeof(Texture));
		texSoundOn = (Texture)Resources.Load("Sound_on_Btn", typeof(Texture));
		texSoundOff = (Texture)Resources.Load("Sound_off_Btn", typeof(Texture));
		texTitle = (Texture)Resources.Load("texTitle", typeof(Texture));
		texBG = (Texture)Resources.Load("texBG", typeof(Texture));
		texQuit = (Texture)Resources.Load("texQuit", typeof(Texture));
		texTryMe = (Texture)Resources.Load("texTryMe", typeof(Texture));
		menuTex=(Texture)Resources.Load("Menu_final-", typeof(Texture));
		okTex=(Texture)Resources.Load("ok_Btn", typeof(Texture));
	}

}
