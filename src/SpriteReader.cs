using UnityEngine;

[System.Serializable]
[AddComponentMenu("TKR_GAME/Scripts/Game Play/Sprite Reader")]

public class SpriteReader : MonoBehaviour {
	
	public virtual void AnimSprite (int columnSize, int rowSize, float colFrameStart, float rowFrameStart, int totalFrames, float framesPerSecond) {
		
		// The frame index follows total game time, so all sprites using the same rate stay in
		// step.
		int index = (int)(Time.time * framesPerSecond);
		    // repeat when exhausting all frames
		index = index % (totalFrames);
		
		Vector2 size = new Vector2 (1.0f / columnSize, 1.0f / rowSize);
		    
		// split into horizontal and vertical index
		int uIndex = index % columnSize;
		// Frames run left to right across a row, then move down to the next row.
		int vIndex = index / columnSize;
	
		// build offset
		// v coordinate is the bottom of the image in opengl so we need to invert.
		Vector2 offset = new Vector2 ((uIndex + colFrameStart) * size.x, 1.0f - size.y - (vIndex + rowFrameStart) * size.y);
		GetComponent<Renderer>().material.mainTextureOffset = offset;
		GetComponent<Renderer>().material.mainTextureScale = size;
		
		// The normal map uses the same offset and scale so it stays aligned with the colour frame.
		GetComponent<Renderer>().material.SetTextureOffset ("_BumpMap", offset);
		GetComponent<Renderer>().material.SetTextureScale ("_BumpMap", size);
	}

    public virtual void Start () {
    }

    public virtual void Update () {
    }
}
