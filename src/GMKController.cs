/*
 * Drives the GMK boss fight from the boss's side: it turns the boss toward the player, moves it
 * between platform positions, steers the game camera, and runs the wave and death steps. Each
 * frame, Update does one of three things. It hands off to GMKProperties.Reset while the player is
 * not ready, turns the boss toward the player once SetReady has been called, or starts the intro
 * when the fight point's collider is off. The step methods set the flags on_right, attack_mode,
 * waitToDie and ready, which GMKProperties and later calls read. Each move is an iTween tween
 * whose shared options table is rebuilt before use.
 */
using System.Collections;
using UnityEngine;

[AddComponentMenu("TKR_GAME/Controller/Boss/GMK")]
public class GMKController : MonoBehaviour
{
	public GameObject fight_point;
	
	public GameObject end_FX;
	private GameObject pouf;
	/// <summary>
	/// Caps MakeSmoke at five puffs over the component's lifetime; nothing here resets it.
	/// </summary>
	private int counter_fx = 5;
	
	/// <summary>
	/// Applied as the global Physics.gravity in Start, so it affects every rigidbody in the scene,
	/// e.g. 60 gives (0, -60, 0).
	/// </summary>
	public float gravity = 60f;
	
	public bool gizmo_toggles = true;
	
	public GameObject limit_left;
    public GameObject limit_right;
	
	public GameObject lava_tube;
	public GameObject lava_canon;
	public GameObject lava_wall;
	
	private GMKProperties boss_props;
	
	private GameObject chase_target;
	private bool chasing = false;
	private Vector3 face_direction = Vector3.left;
	
	/// <summary>
	/// True once the boss was last sent to limit_right; ChangePlatform and GoFront pick their side
	/// from it.
	/// </summary>
	private bool on_right = false;
	
	private bool in_front = false;
	
	private bool ready = false;
	/// <summary>
	/// Set by GoToLava so the lava sequence runs once; GMKProperties reads it to stop replaying the
	/// first death clip.
	/// </summary>
	private bool waitToDie = false;
	
	private GameObject main_cam;
	private Hashtable options;
	
	/// <summary>
	/// True from wave spawn until SetUnAttackMode; it stops PopZombie spawning a second wave and
	/// lets CheckZombie play the weak clip.
	/// </summary>
	private bool attack_mode = false;
	
	public void Start ()
	{
		chase_target = (FindObjectOfType(typeof(TikratorProperties)) as TikratorProperties).gameObject;
		boss_props = GetComponent(typeof(GMKProperties)) as GMKProperties;
		
		Physics.gravity = new Vector3(0, -gravity, 0);

		// The boss body starts unhittable; TouchMe switches this collider on and off.
		collider.enabled = false;
		
		main_cam = GameObject.FindWithTag("Game_camera");
	}

	public void Update ()
	{
	// While the player is not ready, the boss is put back to its start state every frame.
	if (!((chase_target.GetComponent(typeof(TikratorProperties))) as TikratorProperties).IsReady()) boss_props.Reset();
	else {
		 if (ready) {
			if (transform.position.x < chase_target.transform.position.x) face_direction = Vector3.right;
			else face_direction = Vector3.left;
			// With factor Time.smoothDeltaTime * 10, at 100 fps the boss turns about a tenth of
			// the remaining angle each frame.
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(face_direction), Time.smoothDeltaTime * 10);
		}
		else if (!fight_point.collider.enabled && ((chase_target.GetComponent(typeof(TikratorProperties))) as TikratorProperties).IsReady()) {
			SwitchTarget(80, fight_point.transform);
			boss_props.CloseZone();
			boss_props.Intro();
		}
	}}

	/// <summary>
	/// Alternates sides: from the right it goes left, otherwise back to the right, both over 2 s.
	/// </summary>
	public void ChangePlatform ()
	{
		if (on_right) GoLeft();
		else GoStart(2);
	}
	
	public void GoFront ()
	{
		// Steps 9 units along z from the current side's limit in 0.5 s.
		if (on_right)
			options = iTween.Hash(
				  "position"	, limit_right.transform.position + new Vector3(0, 0, 9)
				, "time"		, 0.5f
				, "easetype"	, "easeInOutSine");
		else
			options = iTween.Hash(
				  "position"	, limit_left.transform.position + new Vector3(0, 0, 9)
				, "time"		, 0.5f
				, "easetype"	, "easeInOutSine");

		iTween.MoveTo(this.gameObject, options);
		
		in_front = true;
	}
	
	/// <summary>
	/// speed is the tween duration in seconds, so a larger value is slower.
	/// </summary>
	public void GoStart (float speed)
	{
		options = iTween.Hash(
			  "position"	, limit_right.transform.position
			, "time"		, speed
			, "easetype"	, "easeInOutSine");

		iTween.MoveTo(this.gameObject, options);
		
		on_right = true;
	}
	
	public void GoLeft ()
	{
		options = iTween.Hash(
			  "position"	, limit_left.transform.position
			, "time"		, 2f
			, "easetype"	, "easeInOutSine");

		iTween.MoveTo(this.gameObject, options);
		
		on_right = false;
	}
	
	public void GoToLava ()
	{
		// Guarded by waitToDie, so calls after the first do nothing.
		if (!waitToDie) {
			// Pulls the camera back to z 85 and makes it follow the boss during the fall.
			SwitchTarget(85, this.transform);
			
			options = iTween.Hash(
				  "position"	, lava_tube.transform.position + new Vector3(0, 2, 2)
				, "time"		, 2f
				, "easetype"	, "easeInOutSine");
	
			iTween.MoveTo(this.gameObject, options);
			
			boss_props.end_area.SetActive(false);
			
			(FindObjectOfType(typeof(PlaneBossManager)) as PlaneBossManager).RemoveBossBar(); 
			(FindObjectOfType(typeof(CameraGameScreen)) as CameraGameScreen).SwitchSound();
			
			// Only y is tweened, lowering lava_floor 4 units below its current height in 1.5 s.
			options = iTween.Hash(
				  "y"			, boss_props.lava_floor.transform.position.y - 4
				, "time"		, 1.5f
				, "easetype"	, "easeInOutSine");
	
			iTween.MoveTo(boss_props.lava_floor, options);
			
			waitToDie = true;
		}
	}
	
	public void ShakeCamera (float force)
	{
		options = iTween.Hash("x", force, "y", force, "time", 1.5f);
		iTween.ShakePosition(main_cam, options);
	}
	
	public void PopZombie ()
	{
		if (!attack_mode && boss_props.IsAllDead()) {
			int hp = boss_props.GetCurrentHealth();
			// Lower health picks the higher-level table: 1 gives enemis_lvl3, 3 gives enemis_lvl1;
			// any other value spawns nothing but still sets attack_mode.
			if (hp == 1) boss_props.CreateZombie(boss_props.enemis_lvl3);
			else if (hp == 2) boss_props.CreateZombie(boss_props.enemis_lvl2);
			else if (hp == 3) boss_props.CreateZombie(boss_props.enemis_lvl1);
			
			attack_mode = true;
		}
	}
	
	public void CheckZombie ()
	{
		// attack_mode is not cleared here, so each call after the wave is cleared queues the weak
		// clip again.
		if (attack_mode && boss_props.IsAllDead()) boss_props.DoAction("GMK@weak");
	}
	
	public void TouchMe (int state)
	{
		// state 1 makes the boss hittable; any other value hides the collider and clears the
		// properties' untouchable flag.
		if (state == 1) collider.enabled = true;
		else {
			collider.enabled = false;
			boss_props.SetTouchable();
		}
	}
	
	/// <summary>
	/// The wait and the steps after it run only when this is started with StartCoroutine.
	/// </summary>
	public System.Collections.IEnumerator DoDeath ()
	{
		options = iTween.Hash("x", 0.5f, "y", 0.5f, "time", 1f);
		iTween.PunchScale(lava_canon, options);
		
		yield return new WaitForSeconds(0.5f);
		
		// Flies the boss 500 units up over 5 s, easing in so it speeds up.
		options = iTween.Hash(
			  "position"	, transform.position + new Vector3(0, 500, 0)
			, "time"		, 5f
			, "easetype"	, "easeInSine");

		iTween.MoveTo(this.gameObject, options);
		
		animation.Play("GMK@die3", PlayMode.StopAll);
	}
	
	public void StartRaceDeath ()
	{
		ShakeCamera(0.45f);
		(lava_wall.GetComponent(typeof(DeadWall)) as DeadWall).DoAction();
	}
	
	public void MakeSmoke (float timeout, Vector3 size)
	{
		// pouf compares as null once its timed Destroy has run, so at most one puff exists at a
		// time.
		if (!pouf && counter_fx > 0) {
			pouf = Instantiate(end_FX, fight_point.transform.position - new Vector3(0, 2, 0), Quaternion.identity) as GameObject;
			// Scales per axis, e.g. size (2, 1, 1) doubles only the prefab's x scale.
			pouf.transform.localScale = Vector3.Scale(pouf.transform.localScale, size);
			Destroy(pouf, timeout);
			counter_fx--;
		}
	}
	
	public void SetReady ()
	{
		ready = true;
		animation.Play("GMK@idle");
	}
	
	public void SetUnReady () { ready = false; }
	
	public GameObject GetTarget () { return chase_target; }

	public bool IsAttackMode () { return attack_mode; }
	public void SetUnAttackMode () { attack_mode = false; }
	
	public void ShowTarget () { SwitchTarget(80, chase_target.transform); }
	
	public bool IsWaitToDie () { return waitToDie; }
	
	/// <summary>
	/// Sets the camera's z to distance as an absolute value, keeping x and y, then retargets
	/// CameraSmoothFollow2D; 80 is used for player and fight point, 85 for the lava fall.
	/// </summary>
	public void SwitchTarget (int distance, Transform target)
	{
		Vector3 cam_pos = main_cam.transform.position;
		cam_pos.z = distance;
		main_cam.transform.position = cam_pos;
		
		CameraSmoothFollow2D game_cam = (main_cam.GetComponent(typeof(CameraSmoothFollow2D))) as CameraSmoothFollow2D;
		game_cam.target = target;
	}
}
