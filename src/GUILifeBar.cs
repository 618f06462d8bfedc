/*
 * Maps a health value, set through SetIndex in half steps from 0 to 5, onto one of eleven textures
 * in health_state. Each half step moves one slot.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("TKR_GAME/Scripts/GUI/LifeBar")]
[RequireComponent(typeof(GUITexture))]
public class GUILifeBar : MonoBehaviour 
{
	private GUITexture gui; 
	public Texture[] health_state; 
	private float index;  


	public void Start()
	{
		gui = GetComponent(typeof(GUITexture)) as GUITexture; 
	}


	/// <summary>
	/// Example: 2.5 selects health_state[5]. Values below 0 stay at slot 0, and values above 5 stay
	/// at slot 10. A value off the half-step grid, such as 1.2, matches no case and leaves the
	/// texture as it was.
	/// </summary>
	public void Update()
	{
		if (index < 0)
			gui.texture = health_state[0]; 
		if (index == 0)
			gui.texture = health_state[0]; 
		if (index == 0.5f)
			gui.texture = health_state[1]; 
		if (index == 1)
			gui.texture = health_state[2]; 
		if (index == 1.5f)
			gui.texture = health_state[3]; 
		if (index == 2)
			gui.texture = health_state[4]; 
		if (index == 2.5f)
			gui.texture = health_state[5]; 
		if (index == 3)
			gui.texture = health_state[6]; 
		if (index == 3.5f)
			gui.texture = health_state[7]; 
		if (index == 4)
			gui.texture = health_state[8]; 
		if (index == 4.5f)
			gui.texture = health_state[9]; 
		if (index == 5)
			gui.texture = health_state[10]; 
		if (index > 5) 
			gui.texture = health_state[10]; 
	}


	public void SetIndex (float new_value)
	{
		index = new_value; 
	}

}
