/*
 * Trigger volume whose behaviour depends on type_zone. It reacts to the "Tikrator"-tagged hero
 * entering, staying in and leaving it, and kills "Spider" or "Hedgehog" enemies in kill zones.
 * Some exits rewrite type_zone to GO_BACK_ZONE. Update then makes the collider solid, so the hero
 * cannot pass back through. A per-frame flag limits the handling of hero enters.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("TKR_GAME/Scripts/Items/Zone Instruction")]
[System.Serializable]
public class ZoneInstruction : MonoBehaviour
{
	public AudioClip sound_check_point;
	public ZoneType type_zone = ZoneType.NONE;
	public HologramType hologram_type = HologramType.NONE;
	/// <summary>
	/// Makes the check point fire its sound, save and animation only once.
	/// </summary>
	private bool done = false;
	private Hashtable options;
	private TibulController tibule_ctrls;
	
	/// <summary>
	/// Starts true, so enters before the first LateUpdate are ignored.
	/// </summary>
	private bool is_triggered = true;
			
	// Use this for initialization
	public virtual void Start ()
	{
		// A zone left as NONE is deactivated at Start.
		if(type_zone.Equals(ZoneType.NONE)) transform.gameObject.SetActive(false);
		tibule_ctrls = FindObjectOfType(typeof(TibulController)) as TibulController;
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		if(type_zone.Equals(ZoneType.GO_BACK_ZONE) || type_zone.Equals(ZoneType.NONE)) collider.isTrigger = false;
	}
	
	public virtual void LateUpdate ()
	{
		// Clearing here lets at most one hero OnTriggerEnter per frame do work, since each handled
		// hero enter sets the flag again.
		if(is_triggered) is_triggered = false;
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		// This early return also skips the enemy kill check at the end of the method.
		if(is_triggered) return;
		
		if(other.tag.Equals("Tikrator"))
		{
			TikratorProperties t_props = other.GetComponent(typeof(TikratorProperties)) as TikratorProperties;
			
			if(type_zone.Equals(ZoneType.CHECK_POINT) && !done)
			{
				(FindObjectOfType(typeof(AudioPlayer)) as AudioPlayer).PlayHere(sound_check_point);
				t_props.CheckPoint(gameObject);
				
				GameObject g = transform.GetChild(0).gameObject;
				// Spins the first child back to a zero rotation with an elastic ease.
				options = iTween.Hash("x", 0, "y", 0, "z", 0, "time", 1.5f, "easetype", "easeOutElastic");
				iTween.RotateTo(g, options);
				
				done = true;
			}
			
			if(type_zone.Equals(ZoneType.CLIMB_ZONE)) (other.GetComponent(typeof(TikratorControllerFinal)) as TikratorControllerFinal).CanClimb(true);
			
			if(type_zone.Equals(ZoneType.END_POINT)) (FindObjectOfType(typeof(GameChallenge)) as GameChallenge).ShowEndScreen();
			
			if(type_zone.Equals(ZoneType.FIGHT_POINT))
			{
				(FindObjectOfType(typeof(CameraGameScreen)) as CameraGameScreen).StartBattle();
				(FindObjectOfType(typeof(PlaneBossManager)) as PlaneBossManager).ShowBossBar();
				// Disables the collider so the battle and boss bar start once.
				collider.enabled = false;
			}
			
			if(type_zone.Equals(ZoneType.KILL_ZONE)) StartCoroutine((other.GetComponent(typeof(TikratorProperties)) as TikratorProperties).RemoveLive());
			
			if(type_zone.Equals(ZoneType.ACTION_POINT)) (FindObjectOfType(typeof(CameraGameScreen)) as CameraGameScreen).SwitchSound();
			
			if(type_zone.Equals(ZoneType.TIBULE_POINT))
			{
				tibule_ctrls.SetHologram(hologram_type);
				// Calls Tibul to a point 4 units along negative x from the zone.
				tibule_ctrls.ComeHere(transform.position + new Vector3(-4, 0, 0));
			}
			
			is_triggered = true;
		}
		
		// Enemies entering a kill zone are marked DEAD rather than losing a life.
		if(other.tag.Equals("Spider") || other.tag.Equals("Hedgehog"))
			if(type_zone.Equals(ZoneType.KILL_ZONE)) (other.GetComponent(typeof(EnemyProperties)) as EnemyProperties).action = EnemyAction.DEAD;
	}
	
	/// <summary>
	/// Repeated each frame while the hero stays, keeping Tibul in place.
	/// </summary>
	public virtual void OnTriggerStay (Collider other)
	{
		if(other.tag.Equals("Tikrator"))
			if(type_zone.Equals(ZoneType.TIBULE_POINT)) tibule_ctrls.StayHere();
	}
	
	public virtual void OnTriggerExit (Collider other)
	{
		DeadWall d_wall = null;
		
		if(other.tag.Equals("Tikrator"))
		{
			if(type_zone.Equals(ZoneType.CLIMB_ZONE)) (other.GetComponent(typeof(TikratorControllerFinal)) as TikratorControllerFinal).CanClimb(false);
			
			// On leaving, GMK's death coroutine and race start. The zone then goes to NO_RETURN,
			// which the next check turns straight into GO_BACK_ZONE in the same call.
			if(type_zone.Equals(ZoneType.GMK_POINT))
			{
				StartCoroutine((FindObjectOfType(typeof(GMKController)) as GMKController).DoDeath());
				(FindObjectOfType(typeof(GMKController)) as GMKController).StartRaceDeath();
				//DESACTIVER LA ZONE A TRAVERSER POUR DECLENCHER LA COURSE.
				type_zone = ZoneType.NO_RETURN;
			}
			
			if(type_zone.Equals(ZoneType.NO_RETURN)) type_zone = ZoneType.GO_BACK_ZONE;
			
			if(type_zone.Equals(ZoneType.ACTION_POINT))
			{
				d_wall = FindObjectOfType(typeof(DeadWall)) as DeadWall;
				if(d_wall)
				{
					// Each DeadWall step runs only if it is not already in that state.
					if(!d_wall.IsInAction()) d_wall.DoAction();
					if(!d_wall.IsDark()) d_wall.MakeDark();
				}
			}
			
			if(type_zone.Equals(ZoneType.END_POINT))
			{
				// The end point becomes a solid wall, and the DeadWall is stopped if one exists.
				type_zone = ZoneType.GO_BACK_ZONE;
				d_wall = FindObjectOfType(typeof(DeadWall)) as DeadWall;
				if(d_wall)d_wall.Stop();
			}
			
			if(type_zone.Equals(ZoneType.TIBULE_POINT))
			{
				// Clears the hologram and sends Tibul back when the hero leaves.
				tibule_ctrls.SetHologram(HologramType.NONE);
				StartCoroutine(tibule_ctrls.GoBack());
			}
		}
	}
}
