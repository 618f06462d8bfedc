using UnityEngine;

[System.Serializable]
[AddComponentMenu("TKR_GAME/Scripts/GUI/Button")]
[RequireComponent(typeof(GUITexture))]
public class GUIButton : MonoBehaviour 
{
	/// <summary>
	/// Only PAUSE has a case in Update's switch.
	/// </summary>
	public GUIButtonType type = GUIButtonType.PAUSE; 

	private GUITexture gui; 
	private bool button_pressed; 
	private bool button_released; 

	private bool is_paused; 

	public void Start()
	{
		gui = GetComponent(typeof(GUITexture)) as GUITexture; 
	}


	public void Update()
	{
		GetButtonDown ();
		GetButtonUp() ;

		// The state flips only when a touch has begun on this button. The press is used up here,
		// since FixedUpdate, which clears it otherwise, does not run while time is stopped.
		if (!button_pressed) return;
		button_pressed = false;

		switch (type)
		{
			case GUIButtonType.PAUSE:
				if (is_paused == true)
				{
					Time.timeScale = 1; 
					is_paused = false; 
					break; 
				}
				else
				{
					Time.timeScale = 0; 
					is_paused = true; 
					break; 
				}
		}
	}


	/// <summary>
	/// The flags are cleared on the next physics step. Update already uses up a press, so only a
	/// release reads as such from the Update that saw it until then.
	/// </summary>
	public void FixedUpdate()
	{
		if (button_pressed == true)
		 button_pressed = false;
		
		if (button_released == true)
		button_released = false; 

	}


	public void GetButtonUp ()
	{
		if (Input.touchCount > 0)
		{
			foreach (Touch touch in Input.touches)
			{
				// Several touches ending over the texture in one frame just set the same flag
				// again.
				if (touch.phase == TouchPhase.Ended && gui.HitTest(touch.position))
				button_released = true; 
			}
		}
	}


	public void GetButtonDown ()
	{
		if (Input.touchCount > 0)
		{
			foreach (Touch touch in Input.touches)
			{
				if (touch.phase == TouchPhase.Began && gui.HitTest(touch.position))
				button_pressed = true; 
			}
		}
	}


	public bool IsPressed ()
	{
		return button_pressed; 
	}


	public bool IsReleased()
	{
		return button_released; 
	}
}
