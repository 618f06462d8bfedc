/*
 * Runs the rock giant boss's facing, movement, camera and death, with the sibling
 * RockGeantProperties component holding its health, arena zones and attack coroutines. Start
 * caches the hero, the camera tagged Game_camera and that component, and sets the scene-wide
 * gravity. Until SetReady is called, Update waits for the fight camera's collider to be disabled
 * while the start area is inactive. It then points the camera at the fight, closes the zones and
 * queues the intro. After SetReady, Update turns the boss toward the hero each frame. Death ends
 * the fight and hands the camera back to the hero.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[AddComponentMenu("TKR_GAME/Controller/Boss/GeantRock")]
public class RockGeantController : MonoBehaviour
{
	public GameObject fight_camera;	
	public GameObject heart;
	public GameObject end_FX;

	public float speed_attack = 3.0f;
	public float gravity = 60.0f;

	public bool gizmo_toggles = true;
	
	// BOSS DATA
	private bool facing_right;
	private RockGeantProperties boss_props;
	private GameObject chase_target;
	
	/// <summary>
	/// Only Vector3.left and Vector3.right are assigned here, and facing_right is derived from its
	/// x.
	/// </summary>
	private Vector3 face_direction = Vector3.left;
	/// <summary>
	/// GoMiddle clears this, which stops Update from turning the boss toward the hero.
	/// </summary>
	private bool auto_facing = true;
	/// <summary>
	/// SetReady sets this; the properties component's Reset clears it through SetUnReady, so the
	/// intro can trigger again.
	/// </summary>
	private bool ready;
	private Vector3 start_pos = Vector3.zero;
	/// <summary>
	/// Captured in Start and used by FacingCamera as the rotation to turn back to.
	/// </summary>
	private Quaternion start_rot;
	private GameObject main_cam;

	// Use this for initialization
	public void Start () 
	{
		start_pos = transform.position;
		start_rot = transform.rotation;
		
		// If the scene has no TikratorProperties, the cast yields null and reading gameObject
		// throws.
		chase_target = ((TikratorProperties) FindObjectOfType(typeof(TikratorProperties))).gameObject;
		
		boss_props = GetComponent(typeof(RockGeantProperties)) as RockGeantProperties;
		
		// Physics.gravity is global, so this affects every rigidbody in the scene, not just the
		// boss.
		Physics.gravity = new Vector3(0, -gravity, 0);
		// The collider stays off until TouchMe(1) enables it, so hero weapons cannot hit before
		// then.
		collider.enabled = false;
		main_cam = GameObject.FindWithTag("Game_camera");
	}
	
	// Update is called once per frame
	public void Update () 
	{
		// Refreshes facing_right from the previous frame's face_direction before anything reads
		// it.
		IsFacingRight();
	    if(!ready)
	    {
	    	// When the camera start it automatically move the boss, once: CloseZone turns the start
	    	// area on, and Reset turns it off again.
	    	if(!fight_camera.collider.enabled && !boss_props.start_area.activeSelf)
	    	{
				// Pulls the camera to z 60 and makes it follow the fight camera; Death and Reset
				// use 70 and the hero to undo this.
				SwitchTarget(60, fight_camera.transform);
				boss_props.CloseZone();
				boss_props.Intro();
	    	}
		}
	    else
	    {
			// When the boss and hero share the same x, the boss faces left. At 60 fps,
			// Time.smoothDeltaTime * 10 is about 0.17, so each frame covers roughly a sixth of the
			// remaining turn.
			if(auto_facing)
			{
				//POINTED ON THE CHARACTER
				if(transform.position.x < chase_target.transform.position.x)
					face_direction = Vector3.right;
				else
					face_direction = Vector3.left;
					
				//Boss is in auto manual state seeing 
				transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(face_direction),Time.smoothDeltaTime * 10);
			}
		}
	}
	
	/// <summary>
	/// Offsets the game camera by up to force on x and y for 1.5 seconds.
	/// </summary>
	public void ShakeCamera(float force)
	{
		Hashtable options = iTween.Hash("x", force, "y", force, "time", 1.5f);
		iTween.ShakePosition(main_cam, options);
	}
	
	public void Attack_1()
	{
		// The coroutine belongs to the properties component but runs on this one. facing_right
		// sets the order the stones fall.
		StartCoroutine(boss_props.FallAttack(facing_right));
	}
	
	public void Attack_2()
	{
		StartCoroutine(boss_props.WaveAttack(facing_right));
	}
	
	/// <summary>
	/// Facing right, the boss tweens 10 units left, is snapped after 0.3 s to 6 units right of
	/// zone_left, then tweens 9 more units left. For example, with zone_left at x 0 and the boss at
	/// 20: it heads toward 10, snaps to 6, then heads to -3. Facing left mirrors this against
	/// zone_right.
	/// </summary>
	public IEnumerator Jump(float speed_move)
	{		
		if(facing_right)
		{
			Hashtable options = iTween.Hash("x", transform.position.x - 10, "time", speed_move);
			iTween.MoveTo(gameObject, options);
			yield return new WaitForSeconds(0.3f);
			
			//Little tips to confirm position
			transform.position = transform.position.SetX(boss_props.zone_left.transform.position.x + 6);
			
			options = iTween.Hash("x", transform.position.x - 9, "time", speed_move);
			iTween.MoveTo(gameObject, options);
		}
		else
		{
			Hashtable options = iTween.Hash("x", transform.position.x + 10, "time", speed_move);
			iTween.MoveTo(gameObject, options);
			yield return new WaitForSeconds(0.3f);
			
			//Little tips to confirm position
			transform.position = transform.position.SetX(boss_props.zone_right.transform.position.x - 6);
			
			options = iTween.Hash("x", transform.position.x + 9, "time", speed_move);
			iTween.MoveTo(gameObject, options);
		}
	}
	
	/// <summary>
	/// Any state other than 1 disables the collider and calls SetTouchable.
	/// </summary>
	public void TouchMe(int state)
    {
        if(state == 1)
			collider.enabled = true;
		else
		{
			collider.enabled = false;
			boss_props.SetTouchable();
		}
    }
	
	public void GoMiddle()
	{
		iTween.MoveTo(gameObject, fight_camera.transform.position, 3);
		auto_facing = false;
	}
	
	/// <summary>
	/// Performs a single lerp step of Time.smoothDeltaTime * 25, so it must be called repeatedly to
	/// finish the turn.
	/// </summary>
	public void FacingCamera()
	{
		// Turn the boss face to the camera
		transform.rotation = Quaternion.Lerp(transform.rotation, start_rot, Time.smoothDeltaTime * 25);
    }
	
	public void Death()
	{
		// The position is read before destruction, because the explosion is spawned there.
		Vector3 pos = transform.position;
		//Set him to die
		gameObject.SetActive(false);
        // Destroy takes effect at the end of the frame, so the rest of this method still runs.
        Destroy(gameObject);
        
        GameObject explode = (GameObject) Instantiate(end_FX,pos, Quaternion.identity);
		explode.transform.localScale = new Vector3(200, 200, 200);
		Destroy(explode, 2.5f);
		
		//Give the heart to Tikrator
		if(((TikratorProperties) chase_target.GetComponent(typeof(TikratorProperties))).GetHearts() < 4)
			iTween.MoveTo(heart, fight_camera.transform.position + new Vector3(0,2,0), 5);

		// Returns the camera to z 70, following the hero.
		SwitchTarget(70, chase_target.transform);
		
		boss_props.end_area.SetActive(false);
		
		((PlaneBossManager) FindObjectOfType(typeof(PlaneBossManager))).RemoveBossBar();
		((CameraGameScreen) FindObjectOfType(typeof(CameraGameScreen))).SwitchSound();
	}
	
	public void SetReady()
	{
		ready = true;
		animation.Play("GeantRock@Fire1",PlayMode.StopAll);
	}
	
	public void SetUnReady(){ ready = false;}
	
	public GameObject GetTarget() { return chase_target; }
	
	/// <summary>
	/// True for any x other than -1, which here means Vector3.right.
	/// </summary>
	public void IsFacingRight() { facing_right = !(face_direction.x == -1);}
	
	public void SwitchTarget(int distance, Transform target)
	{
		//CHANGE THE CAMERA ORIENTATION
		main_cam.transform.position = main_cam.transform.position.SetZ(distance);
		((CameraSmoothFollow2D) main_cam.GetComponent(typeof(CameraSmoothFollow2D))).target = target;
	}
	
	/// <summary>
	/// In the editor, re-fetches boss_props while gizmo_toggles is set.
	/// </summary>
	public void OnDrawGizmos()
	{
		if(gizmo_toggles)
		boss_props = GetComponent(typeof(RockGeantProperties)) as RockGeantProperties;
	}
}
