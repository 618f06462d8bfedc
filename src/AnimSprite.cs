using UnityEngine;

[System.Serializable]
[AddComponentMenu("TKR_GAME/Scripts/Dev Tools/AnimSprite")]
public class AnimSprite : MonoBehaviour 
{
	public void aniSprite(int columnSize, int rowSize, int colFrameStart, int rowFrameStart,
				  int totalFrames, float framesPerSecond)
	{
		// Time.time is scaled, so frames stop advancing while timeScale is 0. totalFrames and
		// columnSize must be above zero, or the integer modulo throws.
		int index = (int)(Time.time * framesPerSecond); 
		index = index % totalFrames; 
		Vector2 size = new Vector2(1.0f / columnSize, 1.0f / rowSize); 
		// Example: 4 columns, 2 rows, both starts 0, frame 5 gives uIndex 1, vIndex 1 and offset
		// (0.25, 0).
		int uIndex = index % columnSize; 
		int vIndex = index / columnSize;

		//NOTE: Offsets start at the bottom, left of the texture; so in order to make the offset work with standard 
		// sprite textures (i.e. top to bottom horizontally), we need to do u = start from the left hand side and for v, we need to
		// start at the top and minus the size of the V section we've selected. 
		Vector2 offset = new Vector2((uIndex + colFrameStart) * size.x, 1 - size.y - (vIndex + rowFrameStart) * size.y); 

		GetComponent<Renderer>().material.mainTextureOffset = offset; 
		GetComponent<Renderer>().material.mainTextureScale = size; 

		// The bump map takes the same offset and scale so it stays aligned with the colour frame.
		GetComponent<Renderer>().material.SetTextureOffset("_BumpMap", offset); 
		GetComponent<Renderer>().material.SetTextureScale("_BumpMap", size); 
	}
}
