/*
 * Each frame, shows the texture from number_table at the index that another component last passed
 * to SetIndex.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("TKR_GAME/Scripts/GUI/Counter")]
[RequireComponent(typeof(GUITexture))]
public class GUICounter : MonoBehaviour 
{
	private GUITexture gui; 
	public Texture[] number_table; 
	private int index;
	private Texture2D textureChange;


	public void Start()
	{
		gui = GetComponent(typeof(GUITexture)) as GUITexture; 
	}


	public void Update()
	{
		// index must be within the bounds of number_table, which starts at slot 0.
		gui.texture = number_table[index];
	}


	public void SetIndex (int new_value)
	{
		index = new_value; 
	}

}
