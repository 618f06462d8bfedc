/*
 * Scrolls the renderer's main texture vertically at a rate tied to elapsed game time, and can also
 * spin the object about its Y axis.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("TKR_GAME/Scripts/Game Play/Anim UV")]

public class AnimateUv : MonoBehaviour {
	
	public float scrollSpeed;
	public bool is_up_move = true;
	public bool enable_rotate;
	private float offset;
	
	public AnimateUv () {
		scrollSpeed = 0.5f;
		is_up_move = true;
	}
	
	public virtual void Update () {
		// The offset is absolute, not accumulated: with scrollSpeed 0.5, after 10 seconds it is 10
		// * -0.5 / 20 = -0.25 when moving up.
		if(is_up_move)	offset = Time.time * -scrollSpeed / 20;
		else			offset = Time.time * scrollSpeed / 20;
		
		GetComponent<Renderer>().material.SetTextureOffset ("_MainTex", new Vector2(0, offset));
		
		// Rotate adds offset/10 degrees every frame, so the spin per frame grows as time passes.
		if(enable_rotate)	transform.Rotate (0, offset / 10, 0);
	}
}
