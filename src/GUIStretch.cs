/*
 * Keeps a GUITexture's pixel inset fixed in screen pixels. Start folds the transform's normalized
 * x and y position into the inset and zeroes the transform. Update then writes that rect back
 * every frame. The class also has helpers that compute other insets: a centered fit in AutoScale
 * and a rect built from the current inset in GetElementScreenRect. It also stores size ratios
 * taken from integer screen and texture sizes.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(GUITexture))]
[AddComponentMenu("TKR_GAME/Scripts/GUI/Stretch")]

public class GUIStretch : MonoBehaviour {
	
	private GUITexture gui;
	public bool auto_stretch;
	
	private Rect defaultRect;
	
	private int SH;
	private int SW;
	private float default_H_ratio;
	private float default_W_ratio;
	
	private float curent_H_ratio;
	private float curent_W_ratio;
	
	
	public virtual void Start () {
		SH = Screen.height;
		SW = Screen.width;
		gui = (GUITexture)GetComponent(typeof(GUITexture));
		defaultRect = gui.pixelInset;
		// The position is in normalized viewport units, so x = 0.5 on a screen 1024 pixels wide
		// adds 512 pixels to the inset.
		defaultRect.x += transform.position.x * SW;
		defaultRect.y += transform.position.y * SH;
	
		Vector3 new_pos = transform.position;
		new_pos.x = 0;
		transform.position = new_pos;
		
		new_pos = transform.position;
		new_pos.y = 0;
		transform.position = new_pos;
		
		// Both operands are int, so the division truncates: 768 / 512 gives 1, not 1.5.
		default_H_ratio = SH / gui.texture.height;
		default_W_ratio = SW / gui.texture.width;
	}

	public virtual void Update () {
		gui.pixelInset = defaultRect;
		// defaultRect is written back before AutoStretch runs, so a rect set by AutoScale or
		// GetElementScreenRect lasts only until the next frame.
		if (auto_stretch)		AutoStretch ();
	}
	
	
	public virtual void GetElementScreenRect () {
		Rect r = new Rect();
		
		r.width = (SH - gui.pixelInset.y) / 10; 
		r.height = (SH - gui.pixelInset.x) / 10; 
		
		r.x = 0.5f * SW + (gui.pixelInset.x * SH) - (r.width * 0.5f);
		r.y = SH - (SH * (0.5f + gui.pixelInset.y)) - (r.height * 0.5f);
		print ("New Rect = "+r);
		gui.pixelInset = r;
	}
	
	
	public virtual void AutoScale () {
		int texture_height = gui.texture.height;
		int texture_width = gui.texture.width;
		
		// Aspect ratios as fractions, so an image taller than it is wide keeps a width.
		float ratio_screen = (float)SW / SH;
		float ratio_image = (float)texture_width / texture_height;
		
		int result_height = 0;
		int result_w = 0;
		
		// Example: on a 1024x768 screen (ratio 1.33), a 512x512 image (ratio 1) keeps height 768
		// and gets width 768.
		if(ratio_image <= ratio_screen) { //Then wont be cut off - keep height
			result_height = SH;
			result_w = (int)(SH * ratio_image); //calculate result width
		} else { //Then will be cut off, so keep width !
			result_w = SW;
			result_height = (int)(result_w / ratio_image); //calculate result height
		}
		
		// Continuing the example: x = 512 - 384 = 128, which centers the image. y is always 0,
		// because result_height - result_height is zero.
		float x = SW/2 - result_w/2;
		
	  	gui.pixelInset = new Rect(x, result_height - result_height,result_w, result_height);
	}
	
	
	public virtual void AutoStretch () {
		curent_H_ratio = Screen.height / gui.texture.height;
		curent_W_ratio = Screen.width / gui.texture.width;
	}
}
