/*
 * Runs the lava blob boss's intro trigger, camera, tube attacks, hit reaction and death, with the
 * sibling VoclanoBlobProperties component holding health, zones and the two tubes. Until SetReady
 * is called, Update waits for the fight camera's collider to be disabled while the start area is
 * inactive. It then moves the camera to the fight, closes the zones and queues the idle intro. The
 * attacks pick a tube and push its Weapon_boss. Death is called by the properties component's
 * KillMe and hands the camera back to the hero.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[AddComponentMenu("TKR_GAME/Controller/Boss/VolcanoBlob")]
public class VoclanoBlobController : MonoBehaviour 
{
	public GameObject fight_camera;	
	public GameObject heart;
	public GameObject end_FX;
	
	public float speed_attack = 3.0f;
	public float gravity = 60.0f;

	public bool gizmo_toggles = true;
	
	// BOSS DATA
	private Hashtable options;
	private VoclanoBlobProperties boss_props;
	private GameObject chase_target;
	
	private Vector3 face_direction = Vector3.left;
	private bool ready;
	private Vector3 start_pos = Vector3.zero;
	private GameObject main_cam;
	/// <summary>
	/// Set through SetInAttack, where 1 means true and any other value false; the properties
	/// component's Reset clears it.
	/// </summary>
	private bool in_attack;
	
	// Use this for initialization
	public void Start () 
	{
		start_pos = transform.position;
		chase_target = ((TikratorProperties) FindObjectOfType(typeof(TikratorProperties))).gameObject;
		boss_props = GetComponent(typeof(VoclanoBlobProperties)) as VoclanoBlobProperties;
		
		// Physics.gravity is global, so this changes gravity for the whole scene.
		Physics.gravity = new Vector3(0, -gravity, 0);
		
		main_cam = GameObject.FindWithTag("Game_camera");
	}
	
	// Update is called once per frame
	public void Update () 
	{	
	    if(!ready)
	    {
	    	// When the camera start it automatically move the boss, once: CloseZone turns the start
	    	// area on, and Reset turns it off again.
	    	if(!fight_camera.collider.enabled && !boss_props.start_area.activeSelf)
	    	{
				// Moves the camera to z 60 and makes it follow the fight camera.
				SwitchTarget(60, fight_camera.transform);
				boss_props.CloseZone();
				boss_props.Intro();
	    	}
		}
	}
	
	public void ShakeCamera(float force)
	{
		Hashtable options = iTween.Hash("x", force, "y", force, "time", 1.5f);
		iTween.ShakePosition(main_cam, options);
	}
	
	public void Attack_mass(float force)
	{ 
		// A hero at or to the right of the fight camera's x gets the left tube. For example, with
		// the camera at x 0 and the hero at 3, tube_left is used.
		if(fight_camera.transform.position.x <= chase_target.transform.position.x)
			((Weapon_boss) boss_props.tube_left.GetComponent(typeof(Weapon_boss))).DoPush(force, false, speed_attack);
		else
			((Weapon_boss) boss_props.tube_right.GetComponent(typeof(Weapon_boss))).DoPush(force, false, speed_attack);
	}
	
	public void Attack_push(int side)
	{ 
		// Only side 1 selects the right tube; any other value uses the left one. Both push with
		// force 10.
		if(side == 1) //Tikrator is on the right
			((Weapon_boss) boss_props.tube_right.GetComponent(typeof(Weapon_boss))).DoPush(10f, false, speed_attack);
		else //Tikrator is on the left
			((Weapon_boss) boss_props.tube_left.GetComponent(typeof(Weapon_boss))).DoPush(10f, false, speed_attack);
	}
	
	public void TouchMe(int state)
    {
		if(state == 1)
		{
			// Moves the blob 10 units along z over 0.1 s. The else branch snaps back to start_pos,
			// which also undoes any x or y change.
			options = iTween.Hash("z", transform.position.z + 10, "time", 0.1f);
			iTween.MoveTo(gameObject, options);			
		}
		else
			transform.position = start_pos;
    }
	
	public void Death()
	{
		//Set him to die
		gameObject.SetActive(false);
        Destroy(gameObject);
        
        // The explosion is spawned at the fight camera's position rather than at the boss, and is
        // scaled to 100.
        GameObject explode = (GameObject) Instantiate(end_FX, fight_camera.transform.position, Quaternion.identity);
		explode.transform.localScale = new Vector3(100, 100, 100);
		Destroy(explode, 2.5f);
		
		//Give the heart to Tikrator
		if(((TikratorProperties) chase_target.GetComponent(typeof(TikratorProperties))).GetHearts() < 5)
			iTween.MoveTo(heart, fight_camera.transform.position + new Vector3(0,2,0), 5);

		SwitchTarget(70, chase_target.transform);
		
		boss_props.end_area.SetActive(false);
		
		((PlaneBossManager) FindObjectOfType(typeof(PlaneBossManager))).RemoveBossBar();
		((CameraGameScreen) FindObjectOfType(typeof(CameraGameScreen))).SwitchSound();
	}
	
	public void SetReady()
	{
		ready = true;
		animation.Play("LavaBoss@Idle",PlayMode.StopAll);
	}
	
	public void SetUnReady(){ ready = false;}
	
	public GameObject GetTarget() { return chase_target; }
	
	public bool IsInAttack() { return in_attack;}
	
	public void SetInAttack(int state) { in_attack = (state == 1);}
	
	public void SwitchTarget(int distance, Transform target)
	{
		//CHANGE THE CAMERA ORIENTATION
		main_cam.transform.position = main_cam.transform.position.SetZ(distance);
		((CameraSmoothFollow2D) main_cam.GetComponent(typeof(CameraSmoothFollow2D))).target = target;
	}
	
	public void OnDrawGizmos()
	{
		if(gizmo_toggles)
		boss_props = GetComponent(typeof(VoclanoBlobProperties)) as VoclanoBlobProperties;
	}
}
