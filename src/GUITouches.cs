/*
 * Debug helper: for each touch that ends this frame inside the assigned GUITexture, it writes the
 * touch's screen coordinates into the assigned GUIText. If several such touches end at once, the
 * last one's text stays.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("TKR_GAME/Scripts/Dev Tools/GUI Touches")]

public class GUITouches : MonoBehaviour {

	
	public  GUITexture gui;
	public  GUIText text;
	
	
	public virtual void Start () {

	}

	public virtual void Update () {
		if(Input.touchCount > 0) {
	        foreach(Touch t in Input.touches) {
	            if(t.phase == TouchPhase.Ended) {
		            if (gui.HitTest (t.position)) {
						float X = t.position.x;
						float Y = t.position.y;
						
						text.text = "Touch X="+X + " Y="+Y;
		            	
		            }
	            }
	        }
		}
	}
}
