/*
 * Draws a full-screen texture whose opacity follows a countdown timer: Update lowers the timer,
 * OnGUI turns it into alpha, and FadeIn or FadeOut restarts it.
 */
using UnityEngine;

[AddComponentMenu("TKR_GAME/Scripts/Camera/FadeToBlack")]
[System.Serializable]
public class CameraFadeInOut : MonoBehaviour 
{
	public Texture2D blackScreen;
	public float fadeTime = 2f;
	
	private bool fadeIn = true;
	private Color color = Color.black;
	private float timer;
	
	public virtual void Start () 
  {
    FadeIn();
  }
	
	public virtual void Update () 
  { 
    if(timer > 0)
        timer -= Time.deltaTime;
  }
  
  public virtual void OnGUI () 
  {
	// Alpha
		if(fadeIn)
			color.a = timer / fadeTime;
		else
			color.a = 1 - (timer / fadeTime);
	
		GUI.color = color;
		
		if(blackScreen)
			GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height), blackScreen);
  }
  
  public virtual void FadeIn () 
  {
    // With fadeTime 2 and timer 1, alpha is 0.5 either way; fade-in runs alpha from 1 to 0,
    // fade-out from 0 to 1.
    timer = fadeTime;
    fadeIn = true;
  }

  public virtual void FadeOut () 
  {
    timer = fadeTime;
    fadeIn = false;
  }
}
