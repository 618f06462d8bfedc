using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Boss health, reset and arena gates. Health below 1 counts as dead: AddDamage ignores further
/// hits and Update replays the death animation every frame.
/// </summary>
[AddComponentMenu("TKR_GAME/Properties/Boss/VolcanoBlob")]
[System.Serializable]
public class VoclanoBlobProperties : MonoBehaviour {
	public AudioClip[] sound_liste;
	
	public float health = 9.0f;
	private float current_health;
	public float death_force = 5.0f;
	
	public GameObject start_area;
	public GameObject end_area;
	public GameObject tube_left;
	public GameObject tube_right;

	private VoclanoBlobController boss_ctrls;
	private TikratorProperties tikra_props;

	private Vector3 start_pos = Vector3.zero;

	public void Start()
	{
		current_health = health;
		start_pos = transform.position;
		boss_ctrls = GetComponent(typeof(VoclanoBlobController)) as VoclanoBlobController;
	}
	
	public void Update(){
		if (!tikra_props)
			tikra_props = FindObjectOfType(typeof(TikratorProperties)) as TikratorProperties;
		
		// RESETER
		if(!tikra_props.IsReady())
			StartCoroutine(Reset());
		// DIE
		if(current_health < 1)
			animation.Play("LavaBoss@Die", PlayMode.StopAll);
	}
	
	public void Intro(){
		DoAction("LavaBoss@Intro");
		DoAction("LavaBoss@Cry");
	}
	
	public void DoSound(int index){
		(GetComponent(typeof(AudioPlayer)) as AudioPlayer).PlayHere(sound_liste[index]);
	}
	
	/// <summary>
	/// Runs every frame while the hero is not ready, so each step must be repeatable: full health,
	/// start position, gates opened, boss bar removed, main music back.
	/// </summary>
	public IEnumerator Reset(){
		boss_ctrls.SwitchTarget(70, boss_ctrls.GetTarget().transform);
		current_health = health;
		transform.position = start_pos;
		
		// il est dans sa zone
		boss_ctrls.fight_camera.collider.enabled = true;
		// remet en "vrai" starting area
		start_area.SetActive(false);
		(start_area.GetComponent(typeof(ZoneInstruction)) as ZoneInstruction).type_zone = ZoneType.NONE;
		// remet en "vrai" ending area
		end_area.SetActive(false);
		(end_area.GetComponent(typeof(ZoneInstruction)) as ZoneInstruction).type_zone = ZoneType.NONE;
		
		// supprime la barre de vie
		(FindObjectOfType(typeof( PlaneBossManager )) as PlaneBossManager).RemoveBossBar();
		
		// remet la musique principale
		(FindObjectOfType(typeof( CameraGameScreen )) as CameraGameScreen).SwitchSound();
		
		// intro
		animation.Play("LavaBoss@Intro", PlayMode.StopAll);
		// Lets the intro start for one short wait before Stop freezes it, then the boss is put out
		// of attack and unready.
		yield return new WaitForSeconds(0.01f);
		animation.Stop();
		boss_ctrls.SetInAttack(0);
		boss_ctrls.SetUnReady();
	}
	
	/// <summary>
	/// Idle plays at triple speed and every other clip at normal speed; clips are queued, so Intro
	/// plays before Cry.
	/// </summary>
	public void DoAction( string anim_name ){
		if(anim_name.Equals("LavaBoss@Idle"))
			animation[anim_name].speed = 3;
		else
			animation[anim_name].speed = 1;
		animation.PlayQueued(anim_name);
	}
	
	/// <summary>
	/// With health 9, three big-ball hits of 3 leave 0 and the boss stops taking damage.
	/// </summary>
	public void AddDamage( float damage_value ){
		if(current_health < 1)
			return;
		current_health -= damage_value;
		iTween.PunchScale(gameObject, new Vector3(0.3f, 0.3f, 0.3f), 0.5f);
		animation.Play("LavaBoss@Hit", PlayMode.StopAll);
	}
	
	/// <summary>
	/// Turns both areas into GO_BACK_ZONE so the fight is closed in; Reset sets them back to NONE.
	/// </summary>
	public void CloseZone(){
		start_area.SetActive(true);
		(start_area.GetComponent(typeof(ZoneInstruction)) as ZoneInstruction).type_zone = ZoneType.GO_BACK_ZONE;
		end_area.SetActive(true);
		(end_area.GetComponent(typeof(ZoneInstruction)) as ZoneInstruction).type_zone = ZoneType.GO_BACK_ZONE;
	}
	
	public float GetCurrentHealth(){
		return current_health;	
	}
}
