/*
 * Slides a menu screen with iTween between its scene position and a target in front of the main
 * camera, and reports whether it currently sits on that target. Start records the starting
 * position before any rescale, and Update refreshes the target each frame.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Screen_standard.
/// </summary>

[Serializable]
[AddComponentMenu("RALNOLIA_GAME/Scripts/ScreenStandard/Standard")]
public class ScreenStandard : MonoBehaviour { 
	
	public ScreenType type = ScreenType.NONE;
	public bool autoScale;
	public bool positionFixed;
	public float speed_animation = 2.5f; 
	
	private Camera main_cam;
	
	private Vector3 cam_pos;
	private Vector3 start_pos;
	private Hashtable options;	
	
	private bool show_popup;
	
	private Vector3 screen_pos;
	
	private Transform plane_trans;
	
	public virtual void Start (){
		plane_trans = gameObject.transform;
		start_pos = this.transform.position;
		main_cam = GetMainCamera();
		if(main_cam)
			screen_pos = main_cam.WorldToViewportPoint(start_pos);
		else
			print("Need MainCamera");
		
		if(autoScale)
			ReScale();
	}
	
	public virtual void Update (){	
		if(!main_cam )
			main_cam = GetMainCamera();
		
		if(positionFixed)
			this.transform.position = main_cam.ViewportToWorldPoint(screen_pos);
		
		// The target lies half the far clip plane from the camera along z. ShowScreen reads this
		// value, so it only holds a real target after Update has run.
		cam_pos = new Vector3(main_cam.transform.position.x, main_cam.transform.position.y, main_cam.transform.position.z - main_cam.farClipPlane * 0.5f);
		// This is exact float equality, so a screen still moving, or stopped a tiny step short,
		// reports not showing.
		show_popup = (Vector3.Distance(cam_pos, this.transform.position)==0);
	}
	
	public virtual void ShowScreen(){
		options = iTween.Hash("position", cam_pos, "easetype", "easeOutSine", "time", speed_animation );	
		iTween.MoveTo(gameObject, options);	
	}
	
	public virtual void RemoveScreen() {
		options = iTween.Hash("position", start_pos, "easetype", "easeInSine", "time", speed_animation );	
		iTween.MoveTo(gameObject, options);	
	}
	
	//-------------------------------------------------------
	//-------------------------------------------------------
	//-------------------------------------------------------
	
	private void ReScale(){	
				
		float target_width = 9;
		// Picks the camera distance at which a view 9 units wide fills the screen. At 1920x1080
		// the height is 9/1920*1080 = 5.0625, and with a 60 degree field of view the distance is
		// 5.0625 / (2 * tan 30°) ≈ 4.38.
		float target_height = target_width / Screen.width * Screen.height;
		
		float target_distance = target_height;
        target_distance /= 2 * Mathf.Tan(0.5f * main_cam.fieldOfView * Mathf.Deg2Rad);
		Vector3 pos = main_cam.transform.position;
		pos.z -= target_distance;
		this.transform.position = pos;
	}
	
	private Camera GetMainCamera(){
		// On recupere les cameras ,
		Camera[] cams = (Camera[])UnityEngine.Object.FindObjectsOfType(typeof(Camera));
		// On teste, si l'une d'entre elles à le tag MainCamera ou Untagged
		foreach ( Camera c in cams ) {	
		    if (c.gameObject.tag.Equals("MainCamera") || c.gameObject.tag.Equals("Untagged"))
		        return c;
		}
		return null;
	}
	
	public virtual bool IsShowing(){
		return show_popup;
	}
	
	public virtual void SetShowing(int state){
		show_popup = state==1;
	}
	
	public virtual Vector3 GetCurrentPosition(){
		return this.transform.position;
	}
	
	public virtual void Main (){}	
}
