/*
 * Keeps one enemy alive at this object's position and converts it after its death. When no shape
 * exists, Update spawns evilShape here. It makes this object the shape's home, passes the ranges
 * and sets a starting action. When that shape's action becomes DEAD, SwapEnemy replaces it at the
 * spot where it died with friendShape. The new shape does not chase and is set untouchable. The
 * coroutine also plays sounds and effects, counts the kill in GameChallenge and raises the flag
 * read by IsDesanvouted.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
[AddComponentMenu("TKR_GAME/Properties/EnemyManager")]
[System.Serializable]
public class EnemyManager : MonoBehaviour {
	public GameObject friendShape;
	public GameObject evilShape;
	public AudioClip sound_pop;
	public AudioClip sound_zombie;
	// Effets sonore et visuel
	public GameObject target_FX;
	
	public float attack_range = 1f;
	public float search_range = 3f;
	public float return_home_range = 4f;
	public bool is_vertical = false;
	public bool gizmo_toggles = true;
	
	private GameObject current_shape;
	private Vector3 start_position;
	private Vector3 dead_position;
	private bool desanvouted = false;
	private EnemyController ctrls;
	private EnemyProperties props;
	
	// Use this for initialization
	public void Start () {
		start_position = transform.position;
	}
	
	// Update is called once per frame
	public void Update () {
		// Nouveau spawn
		if(!current_shape){
			// Nothing spawns if evilShape is unassigned, and Update tries again every frame.
			if (evilShape){
				current_shape = Instantiate(evilShape, start_position, Quaternion.identity) as GameObject;
				ctrls = (EnemyController)current_shape.GetComponent(typeof(EnemyController));
				props = (EnemyProperties)current_shape.GetComponent(typeof(EnemyProperties));
				ctrls.SetHomePoint(gameObject);
				ctrls.SetAttackRange(attack_range);
				ctrls.SetSearchRange(search_range);
				ctrls.SetReturnHomeRange(return_home_range);
				props.is_vertical_move = is_vertical;
				// A bird on a vertical route starts moving down; every other enemy starts moving
				// left.
				if(props.type.Equals(EnemyType.BIRD) && is_vertical)
					props.action = EnemyAction.MOVE_DOWN;
				else
					props.action = EnemyAction.MOVE_LEFT;
			}
		}
		// Is dead
		else{
			props = (EnemyProperties)current_shape.GetComponent(typeof(EnemyProperties));
			// The shape's properties are read again every frame, since current_shape changes after
			// a swap.
			if(props.action.Equals(EnemyAction.DEAD)){
				StartCoroutine( SwapEnemy() );
			}
		}
	}
	
	// Coroutine enemi pop on spawn
	private IEnumerator SwapEnemy(){
		// save position
		dead_position = current_shape.transform.position;
		// destroy enemy
		current_shape.SetActive(false);
		// Everything up to the first yield runs inside this call, so current_shape points at the
		// new shape before the next Update. That stops Update from spawning another evilShape.
		DestroyImmediate(current_shape);
		// sound fx
		(FindObjectOfType(typeof(AudioPlayer)) as AudioPlayer ).PlayHere(sound_pop);
		// explosion fx
		GameObject pouf = Instantiate(target_FX, dead_position, Quaternion.identity) as GameObject;
		// The effect removes itself after half a second.
		DestroyObject(pouf, 0.5f);
		// create zombie
		current_shape = Instantiate(friendShape, dead_position, Quaternion.identity) as GameObject;
		props = (EnemyProperties)current_shape.GetComponent(typeof(EnemyProperties));
		ctrls = (EnemyController)current_shape.GetComponent(typeof(EnemyController));
		ctrls.SetHomePoint(gameObject);
		ctrls.SetReturnHomeRange(return_home_range);
		// The untouchable flag, route and action below are applied only after this half-second
		// delay.
		yield return new WaitForSeconds(.5f);
		// sound fx
		StartCoroutine( (FindObjectOfType(typeof(AudioPlayer)) as AudioPlayer ).PlayDelay(sound_zombie) );
		// is not touchable by tikra
		props.SetUnTouchable();
		props.is_vertical_move = is_vertical;
		// is not attack tikra
		if(props.type.Equals(EnemyType.BIRD) && is_vertical)
			props.action = EnemyAction.MOVE_DOWN;
		else
			props.action = EnemyAction.MOVE_LEFT;
		// The converted shape only wanders around home and never chases the player.
		ctrls.chase_enable = false;
		desanvouted = true;
		// count dead enemis
		(FindObjectOfType(typeof( GameChallenge )) as GameChallenge).AddDeadEnemis();
	}
	
	public bool IsDesanvouted(){
		return desanvouted;
	}
	
	public void OnDrawGizmos(){
		if (gizmo_toggles){
			// draw green sphere for return home range
			Gizmos.color = Color.green;
			Gizmos.DrawWireSphere(transform.position, return_home_range);
			// draw red sphere for attack range
			Gizmos.color = Color.red;
			Gizmos.DrawWireSphere(transform.position, attack_range);
			// draw blue sphere for search range
			Gizmos.color = Color.blue;
			Gizmos.DrawWireSphere(transform.position, search_range);
		}
	}
}
