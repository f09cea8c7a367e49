/*
 * Draws a full-screen splash texture and, five seconds after the first GUI pass, loads scene index
 * 1.
 */
using UnityEngine;

[System.Serializable]
public class SplashScreen : MonoBehaviour
{
	
	public Texture splashTexture;

	public void Start()
	{
	   
	}
	
	
	
	public void OnGUI()
	{
		
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), splashTexture);
		Invoke("LoadMenueScene", 5);
	}



	public void LoadMenueScene()
	{
		Application.LoadLevel(1);
	}


}
