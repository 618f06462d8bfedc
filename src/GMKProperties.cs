/*
 * Holds the GMK boss's health and fight state and runs its enemy waves. Health drops through
 * AddDamage from hero-weapon triggers, which count only when no wave is alive. Once health is
 * below 1, Update plays the first death clip. CreateZombie spawns enemies at fixed anchors and
 * starts a wave, and RemoveZombie, polled from Update, destroys dead enemies until three kills end
 * it. Reset runs every frame while the player is not ready. It restores positions, health, zones
 * and controller flags and removes every enemy in the scene.
 */
using System.Collections;
using UnityEngine;

[AddComponentMenu("TKR_GAME/Properties/Boss/GMK")]
public class GMKProperties : MonoBehaviour
{
	public AudioClip[] sound_liste;
	
	public int health = 3;
	/// <summary>
	/// A float so damage could be fractional; GetCurrentHealth truncates it for wave choice.
	/// </summary>
	private float current_health;
	
	public float death_force = 5.0f;

	public GameObject start_area;
	public GameObject end_area;
	
	public GameObject hit_platform;
	/// <summary>
	/// Captured in Start so Reset can put the platform back after Intro has moved it.
	/// </summary>
	private Vector3 hit_platform_start_pos = Vector3.zero;
	
	public GameObject lava_floor;
	
	public GameObject kill_FX;
	
	public GameObject[] enemis_lvl1;
	public GameObject[] enemis_lvl2;
	public GameObject[] enemis_lvl3;
	
	public GameObject bird_anchor;
	public GameObject spider_anchor;
	public GameObject hedgehog_anchor;
	
	/// <summary>
	/// Snapshot of every EnemyProperties in the scene, taken lazily by RemoveZombie once per wave.
	/// </summary>
	private EnemyProperties[] current_zombies;
	
	private GameObject zombie;
	
	/// <summary>
	/// Dead enemies removed in the current wave; three ends it.
	/// </summary>
	private int count;
	
	/// <summary>
	/// True between waves; while false, hero weapons cannot hurt the boss and a fire clip becomes
	/// idle.
	/// </summary>
	private bool all_dead = true;
	
	private bool untouchable = false;
	
	private Hashtable options;
	
	private GMKController boss_ctrls;
	private TikratorProperties tikra_props;
	
	private Vector3 start_pos = Vector3.zero;
	private Quaternion start_rot; 
	
	public void Start ()
	{
		current_health = health;
		start_pos = transform.position;
		start_rot = transform.rotation;
		hit_platform_start_pos = hit_platform.transform.position;
		boss_ctrls = GetComponent(typeof(GMKController)) as GMKController;
		
		// Looked up only if not already assigned.
		if (!tikra_props) tikra_props = FindObjectOfType(typeof(TikratorProperties)) as TikratorProperties;
	}

	public void Update ()
	{
		// The controller's Update makes the same check, so Reset can run twice in one frame.
		if (!tikra_props.IsReady()) Reset();
		else {
			if (!all_dead) RemoveZombie();
			
			// Skipped once GoToLava has begun, so the lava sequence is not overridden.
			if (current_health < 1 && !boss_ctrls.IsWaitToDie()) {
				collider.enabled = false;
				
				animation.Play("GMK@die1", PlayMode.StopAll);
			}
		}
	}
	
	public void Reset ()
	{
		animation.Stop();
		// Stops tweens so a running intro or move cannot pull the boss off the restored position.
		iTween.Stop(this.gameObject);
		iTween.Stop(hit_platform);
		
		boss_ctrls.SetUnReady();
		boss_ctrls.SetUnAttackMode();
		boss_ctrls.SwitchTarget(80, boss_ctrls.GetTarget().transform);
		
		current_health = health;
		
		transform.position = start_pos;
		transform.rotation = start_rot;
		
		hit_platform.transform.position = hit_platform_start_pos;
		
		boss_ctrls.fight_point.collider.enabled = true;
		
		start_area.SetActive(false);
		(start_area.GetComponent(typeof(ZoneInstruction)) as ZoneInstruction).type_zone = ZoneType.NONE;

		end_area.SetActive(false);
		(end_area.GetComponent(typeof(ZoneInstruction)) as ZoneInstruction).type_zone = ZoneType.NONE;
	
		// Removes every enemy in the scene, not only wave members.
		EnemyProperties[] enemis = FindObjectsOfType(typeof(EnemyProperties)) as EnemyProperties[];
		if (enemis != null)
			foreach (EnemyProperties bad in enemis) {
				// The check skips entries already destroyed.
				if (bad) DestroyImmediate(bad.gameObject);
			}
		
		// Setting all_dead lets PopZombie spawn a fresh wave after the reset, counted afresh.
		all_dead = true;
		count = 0;
		current_zombies = null;
		
		(FindObjectOfType(typeof(PlaneBossManager)) as PlaneBossManager).RemoveBossBar(); 
		(FindObjectOfType(typeof(CameraGameScreen)) as CameraGameScreen).SwitchSound();
	}
	
	public void Intro ()
	{
		options = iTween.Hash(
			  "y"			, boss_ctrls.fight_point.transform.position.y + 5
			, "time"		, 5f
			, "easetype"	, "easeInSine");

		iTween.MoveTo(this.gameObject, options);
		
		boss_ctrls.MakeSmoke(5.0f, new Vector3(1, 1, 1));
		
		// Queued clips play in order, so laugh runs before cry.
		DoAction("GMK@laugh");
		DoAction("GMK@cry");
		
		iTween.MoveTo(hit_platform, options);
	}
	
	public void DoSound (int index) { (GetComponent(typeof(AudioPlayer)) as AudioPlayer).PlayHere(sound_liste[index]); }
	
	public void DoAction (string anim_name)
	{
		// While a wave is alive, the fire attack is swapped for idle.
		if (anim_name.Equals("GMK@fire") && !all_dead) anim_name = "GMK@idle";

		animation[anim_name].wrapMode = WrapMode.Once;
		animation[anim_name].speed = 1.0f;
		// PlayQueued waits for the current clip to end instead of cutting it.
		animation.PlayQueued(anim_name);
	}
	
	public void AddDamage (float damage_value)
	{
		// Hits are ignored once health is below 1, so one hit can take it below zero, e.g. 1 minus
		// a big-ball 3 gives -2.
		if (current_health >= 1) {
			current_health -= damage_value;
			
			iTween.PunchScale(this.gameObject, new Vector3(0.3f, 0.3f, 0.3f), 0.5f);
			
			animation.Play("GMK@hit", PlayMode.StopAll);
		}
	}
	
	public void SetTouchable () { untouchable = false; }
	
	public void CloseZone ()
	{
		start_area.SetActive(true);
		(start_area.GetComponent(typeof(ZoneInstruction)) as ZoneInstruction).type_zone = ZoneType.GO_BACK_ZONE;

		end_area.SetActive(true);
		(end_area.GetComponent(typeof(ZoneInstruction)) as ZoneInstruction).type_zone = ZoneType.GO_BACK_ZONE;
	}
	
	public void CreateZombie (GameObject[] table)
	{
		// Index maps to anchor: 0 hedgehog, 1 spider, 2 bird.
		for(int i = 0; i < table.Length; i++) {
			
			switch (i) {
			case 0:
				zombie = Instantiate(
					table[i], 
					hedgehog_anchor.transform.position, 
					Quaternion.identity) as GameObject;
				(zombie.GetComponent(typeof(EnemyController)) as EnemyController).SetHomePoint(hedgehog_anchor);
				break;
			case 1:
				zombie = Instantiate(
					table[i], 
					spider_anchor.transform.position, 
					Quaternion.identity) as GameObject;
				(zombie.GetComponent(typeof(EnemyController)) as EnemyController).SetHomePoint(spider_anchor);
				break;
			case 2:
				zombie = Instantiate(
					table[i], 
					bird_anchor.transform.position, 
					Quaternion.identity) as GameObject;
				(zombie.GetComponent(typeof(EnemyController)) as EnemyController).SetHomePoint(bird_anchor);
				(zombie.GetComponent(typeof(EnemyProperties)) as EnemyProperties).is_vertical_move = false;
				break;
		}

		// Each spawned enemy gets attack range 2, search range 4 and return-home range 8, starts
		// moving right and is made touchable.
		if (zombie) {
			(zombie.GetComponent(typeof(EnemyController)) as EnemyController).SetAttackRange(2);
			(zombie.GetComponent(typeof(EnemyController)) as EnemyController).SetSearchRange(4);
			(zombie.GetComponent(typeof(EnemyController)) as EnemyController).SetReturnHomeRange(8);
			(zombie.GetComponent(typeof(EnemyProperties)) as EnemyProperties).action = EnemyAction.MOVE_RIGHT;
			(zombie.GetComponent(typeof(EnemyProperties)) as EnemyProperties).SetTouchable();
		}
		}
		
		// Set even for an empty table, which still starts a wave that RemoveZombie must count out.
		all_dead = false;
	}
	
	public void RemoveZombie ()
	{
		if (current_zombies == null) current_zombies = FindObjectsOfType(typeof(EnemyProperties)) as EnemyProperties[];
		
		foreach(EnemyProperties enemy in current_zombies) {
			// Destroyed entries compare false, so each enemy is counted once.
			if (enemy && Equals(enemy.action, EnemyAction.DEAD)) {
				GameObject pouf = Instantiate(
					kill_FX,
					enemy.transform.position,
					Quaternion.identity) as GameObject;
				Destroy(pouf, 0.5f);
				DestroyImmediate(enemy.gameObject);
				count++;
			}
		}
		
		// A wave ends after three kills in total, e.g. two in one frame and one in the next.
		all_dead = (count >= 3) ? true: false;
		
		if (all_dead) {
			// Cleared so the next wave counts from zero with a fresh snapshot.
			count = 0;
			current_zombies = null;
		}
	}
	
	public bool IsAllDead () { return all_dead; }
	
	public void OnTriggerEnter (Collider other)
	{
		// A big ball deals 3, enough to take a full 3-health boss to 0 at once; otherwise 1.
		if (other.tag.Equals("Weapon_hero") && all_dead) {
			if ((FindObjectOfType(typeof(TikratorProperties)) as TikratorProperties).IsBigBall()) AddDamage(3);
			else AddDamage(1);
		}
		
		// The player's AddDamage coroutine starts with 0.5 on entering and again on leaving.
		if (other.tag.Equals("Tikrator")) StartCoroutine(tikra_props.AddDamage(0.5f));
	}
	
	public void OnTriggerExit (Collider other)
	{
		if (other.tag.Equals("Tikrator")) StartCoroutine(tikra_props.AddDamage(0.5f));
	}
	
	/// <summary>
	/// Casts toward zero, e.g. 2.5 gives 2 and -2 stays -2.
	/// </summary>
	public int GetCurrentHealth () { return ((int)current_health); }
}
