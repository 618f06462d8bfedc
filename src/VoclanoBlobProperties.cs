/*
 * Holds the lava blob's health, arena zones, tubes and sounds, and turns hero weapon contacts into
 * damage. Each frame, Update starts Reset if the hero reports not ready while the fight camera's
 * collider is off. Reset restores health, position, zones, camera and sound, clears the attack
 * flag, and returns the controller to waiting. When health drops below 1, Update plays the death
 * animation and starts KillMe, which calls the controller's Death after 2 seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[AddComponentMenu("TKR_GAME/Properties/Boss/VolcanoBlob")]
public class VoclanoBlobProperties : MonoBehaviour 
{
	public AudioClip[] sound_liste;
	public float health = 9.0f;
	
	public float death_force = 5.0f;
	
	public GameObject start_area;
	public GameObject end_area;
	
	public GameObject zone_left;
	public GameObject zone_right;
	
	/// <summary>
	/// The controller's attacks push these through their Weapon_boss components.
	/// </summary>
	public GameObject tube_left;
	public GameObject tube_right;
	
	private float current_health;
	private bool untouchable;
	
	private VoclanoBlobController boss_ctrls;

	private Vector3 start_pos = Vector3.zero;
	
	// Use this for initialization
	public void Start ()
	{
		start_pos = transform.position;
		// Health starts full at Start and again at every Reset.
		boss_ctrls = GetComponent(typeof(VoclanoBlobController)) as VoclanoBlobController;
		current_health = health;
	}
	
	// Update is called once per frame
	public void Update () 
	{
		// Runs when the hero is not ready during the fight; Reset turns the fight camera's collider
		// back on, so it starts once.
		if(!((TikratorProperties) boss_ctrls.GetTarget().GetComponent(typeof(TikratorProperties))).IsReady() && !boss_ctrls.fight_camera.collider.enabled)
			//If Tikrator just died | In Screw manner
			StartCoroutine(Reset());
			
		//Life point == NULLITY
		if(current_health < 1 && collider.enabled)
		{
			animation.Play("LavaBoss@Die",PlayMode.StopAll);
			collider.enabled = false;
			StartCoroutine(KillMe());
		}
	}
	
	public IEnumerator Reset()
	{
		//CHANGE THE CAMERA ORIENTATION
		boss_ctrls.SwitchTarget(70, boss_ctrls.GetTarget().transform);
		
		current_health = health;
		transform.position = start_pos;

		// The collider is re-enabled before the first yield, so the next Update does not start
		// Reset again.
		boss_ctrls.fight_camera.collider.enabled = true;
		
		start_area.SetActive(false);
		((ZoneInstruction) start_area.GetComponent(typeof(ZoneInstruction))).type_zone = ZoneType.NONE;
		
		end_area.SetActive(false);
		((ZoneInstruction) end_area.GetComponent(typeof(ZoneInstruction))).type_zone = ZoneType.NONE;

		((PlaneBossManager) FindObjectOfType(typeof(PlaneBossManager))).RemoveBossBar();
		((CameraGameScreen) FindObjectOfType(typeof(CameraGameScreen))).SwitchSound();
		
		animation.Play("LavaBoss@Idle",PlayMode.StopAll);
		yield return new WaitForSeconds(0.01f);
		animation.Stop();
		// The attack flag is cleared before SetUnReady lets the intro trigger again.
		boss_ctrls.SetInAttack(0);
		boss_ctrls.SetUnReady();
	}
	
	public IEnumerator KillMe()
	{
		animation.Play();
		// Gives the die animation 2 seconds before Death destroys the object.
		yield return new WaitForSeconds(2);
		boss_ctrls.Death();
	}
	
	public void Intro()
	{
		DoAction("LavaBoss@Idle");
	}
	
	public void DoSound(int index)
	{
		((AudioPlayer)GetComponent(typeof(AudioPlayer))).PlayHere(sound_liste[index]);
	}
	
	public void DoAction(string anim_name)
	{
		// Idle plays at half speed; any other clip plays at normal speed and is queued behind the
		// current one.
		if(anim_name.Equals("LavaBoss@Idle"))
			animation[anim_name].speed = 0.5f;
		else
			animation[anim_name].speed = 1.0f;	
		
		animation.PlayQueued(anim_name);
	}
	
	public void AddDamage(float damage_value)
	{
		// Hits are ignored below 1 health. From 9, a run of 1-damage hits reaches 0 after the
		// ninth.
		if(current_health >= 1)
		{
			current_health -= damage_value;
			
			iTween.PunchScale(gameObject, new Vector3(0.35f, 0.5f, 0.35f), 0.5f);
			
			animation.Play("LavaBoss@Blink",PlayMode.StopAll);
		}
	}
	
	public void SetTouchable(){ untouchable = false;}
	
	public void CloseZone()
	{
		start_area.SetActive(true);
		((ZoneInstruction) start_area.GetComponent(typeof(ZoneInstruction))).type_zone = ZoneType.GO_BACK_ZONE;
		end_area.SetActive(true);
		((ZoneInstruction) end_area.GetComponent(typeof(ZoneInstruction))).type_zone = ZoneType.GO_BACK_ZONE;
	}
	
	public void OnTriggerEnter(Collider other)
	{
	    if (other.tag.Equals("Weapon_hero"))
	    {
			// A big-ball weapon deals 3 damage; other hero weapons deal 1.
			if(((TikratorProperties) FindObjectOfType(typeof(TikratorProperties))).IsBigBall())
	    		AddDamage(3);
    		else
    			AddDamage(1);
	    }
	}
	
	public int GetCurrentHealth(){return (int) current_health;}
}
