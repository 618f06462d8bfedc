/*
 * Drives one enemy on a side-scrolling plane by turning an action-state velocity, gravity and a
 * speed into CharacterController moves each frame. Start caches the player's properties object as
 * the chase target and sets up the speeds. The three ranges and the home point stay zero or null
 * until the setters are called. Update checks distances against those ranges and sets
 * enemy_props.action through ChasePlayer or GoHome. The Patrol, Idle, Jump, Attack and Dead
 * methods set velocity, and Update applies it as motion and facing.
 */
using UnityEngine;
[AddComponentMenu("TKR_GAME/Controller/Enemy")]
[RequireComponent(typeof(CharacterController))]
[System.Serializable]
public class EnemyController : MonoBehaviour {
	public bool auto_move = false;
	private GameObject home_point;
	public bool chase_enable = false;
	public float speed_move = 20.0f;
	public float jump_height = 3.0f;
	private float vertical_speed = 0.0f;
	public float gravity = 60.0f;
	public float maxFallSpeed = 20.0f;
	private float attack_range;
	private float search_range;
	private float return_home_range;
	public float changeDirectionDistance = 1.0f;
	public bool gizmo_toggles = true;

	private Vector3 velocity = new Vector3();
	private int curent_action = 0;
	private bool is_right = false;
	private bool lock_on_X_axis = false;
	private float attack_move_speed;
	private bool is_attack_target = false;
	private float reset_move_speed;
	
	private float distance_to_home = 0.0f;
	private float distance_to_target = 0.0f;

	private CharacterController controller;
	private bool OnTheGround;
	private EnemyProperties enemy_props;
	// target to chase and attack
	private GameObject chase_target;
	// save start pos
	private Vector3 start_pos;
	
	// Use this for initialization
	public void Start (){
		// save start position
		start_pos = transform.position;
		//  IA chase target
		chase_target = ((TikratorProperties)FindObjectOfType(typeof(TikratorProperties))).gameObject;
		// Attack speed is 25% above the base speed, so 20 becomes 25. reset_move_speed keeps the
		// base value so Update can switch back when the player leaves attack range.
		attack_move_speed = speed_move * 1.25f;	// % d'accélération
		reset_move_speed = speed_move;
		controller = GetComponent(typeof(CharacterController)) as CharacterController;	// The attached controller
		enemy_props = GetComponent(typeof(EnemyProperties)) as EnemyProperties;
		// init home_point y axis
		if(home_point){
			float y_point = home_point.transform.position.y;
			// SetHomePoint has already placed the enemy at the home point's height, so this
			// repeats that snap once the component starts.
			transform.position = new Vector3(transform.position.x, y_point, transform.position.z);
		}
	}
	
	// Update is called once per frame
	public void Update () {
		// z axis lock
		// Keeps the enemy on its spawn depth so it stays in the side-scrolling plane.
		transform.position = new Vector3(transform.position.x, transform.position.y, start_pos.z);
		
		// Birds skip gravity, so their vertical motion comes only from velocity.
		OnTheGround = controller.isGrounded;	// Get grounded state
		if(!enemy_props.type.Equals(EnemyType.BIRD))
			ApplyGravity();	// Apply gravity
		
		// Player in search range
		distance_to_target = Vector3.Distance(chase_target.transform.position, transform.position);
		// If the ranges were never set they stay 0, and a distance can never be below 0, so
		// chasing never starts.
		if(chase_enable)
			if (distance_to_target < search_range){
				ChasePlayer();
				
				// A player with no health left is never treated as an attack target, even at
				// point-blank range.
				float tikra_health = ((TikratorProperties)chase_target.GetComponent(typeof(TikratorProperties))).GetHealth();
				// Player in ATTACK range
				is_attack_target = distance_to_target < attack_range && tikra_health > 0;
				// Inside attack range the enemy moves at the faster attack speed; elsewhere in
				// search range it moves at the base speed.
				if(is_attack_target){
					// Chase tikrator
					ChasePlayer();
					speed_move = attack_move_speed;
				}
				// Player in escape range
				else{
					// Chase tikrator
					ChasePlayer();
					speed_move = reset_move_speed;
				}
			}
		// Init distance from home_point
		if(home_point)
			distance_to_home = Vector3.Distance(transform.position, home_point.transform.position);
		else
			distance_to_home = Vector3.Distance(transform.position, start_pos);
			
		// GoHome runs after the chase logic, so leaving the return-home radius overrides any
		// action ChasePlayer chose this frame.
		if(auto_move)
			if (distance_to_home > return_home_range)
				GoHome();
				
		// Move the controller
		Vector3 moveDirection = velocity * speed_move + new Vector3(0,vertical_speed,0);
		// Jump adds jump_height to velocity.y, and that value is also multiplied by speed_move
		// here; a jump height of 3 at speed 20 gives 60 units per second upward.
		controller.Move(moveDirection * Time.smoothDeltaTime);

		// virage eau #####################
		if(velocity.sqrMagnitude != 0){
			// Non-birds and birds that do not move vertically turn to face their velocity,
			// smoothed by a factor of ten times the frame time.
			if(!enemy_props.type.Equals(EnemyType.BIRD) || !enemy_props.is_vertical_move)
				transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(velocity), Time.smoothDeltaTime * 10);
			else{
				// A vertically moving bird gets a horizontal speed of 2.5 toward the player, so it
				// turns to face the player while it rises or falls.
				if(transform.position.x - chase_target.transform.position.x > 0)
					velocity.x = -2.5f;
				else
					velocity.x = 2.5f;
				transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(velocity), Time.smoothDeltaTime * 10);

			}
			// Facing counts as right only when x velocity is at least 1. For example, 2.5 gives
			// right, while -2.5 and 0 give left.
			is_right = velocity.x < 1 ? false : true;
		}
	}
	
	// Gravity modulator
	public void ApplyGravity(){
		// With gravity 60 and a 0.02 s frame, fall speed grows by 1.2 each frame and reaches the
		// cap of 20 after about 17 frames.
		vertical_speed -= gravity * Time.smoothDeltaTime;
		vertical_speed = Mathf.Max (vertical_speed, -maxFallSpeed);
	}
	
	// -----------
	#region	METHODES ACTION
	public void PatrolLeft(){
		velocity = Vector3.left;
		// Patrol and Idle calls store the current action, and the Jump and Attack calls later
		// write that saved action back into enemy_props.
		curent_action = (int)enemy_props.action;
	}
	
	public void PatrolRight(){
		velocity = Vector3.right;
		curent_action = (int)enemy_props.action;
	}
	
	public void PatrolUP(){
		velocity = Vector3.up;
		curent_action = (int)enemy_props.action;
	}
	
	public void PatrolDOWN(){
		velocity = Vector3.down;
		curent_action = (int)enemy_props.action;
	}
	
	public void IdleLeft(){
		velocity = Vector3.zero;
		curent_action = (int)enemy_props.action;
	}
	
	public void IdleRight(){
		velocity = Vector3.zero;
		curent_action = (int)enemy_props.action;
	}
	
	public void JumpLeft(){
		velocity += new Vector3(0, jump_height, 0);
		// This writes back the action saved by the last Patrol or Idle call.
		enemy_props.action = (EnemyAction)curent_action;
	}
	
	public void JumpRight(){
		velocity += new Vector3(0, jump_height, 0);
		enemy_props.action = (EnemyAction)curent_action;
	}
	
	public void DeadLeft(){
		velocity = Vector3.zero;
	}
	
	public void DeadRight(){
		velocity = Vector3.zero;
	}
	
	public void AttackRight(){
		velocity = Vector3.zero;
		enemy_props.action = (EnemyAction)curent_action;
	}
	
	public void AttackLeft(){
		velocity = Vector3.zero;
		enemy_props.action = (EnemyAction)curent_action;
	}
	
	public void ChasePlayer(){
		// The band of twice changeDirectionDistance around the player's height is a dead zone:
		// inside it, neither test passes and the action stays unchanged.
		if(enemy_props.type.Equals(EnemyType.BIRD)){
			if (transform.position.y >= chase_target.transform.position.y + changeDirectionDistance)
				enemy_props.action = EnemyAction.MOVE_DOWN;
			if (transform.position.y <= chase_target.transform.position.y - changeDirectionDistance)
				enemy_props.action = EnemyAction.MOVE_UP;
		}else{
			// The same dead zone applies on the x axis for walking enemies.
			if (transform.position.x >= chase_target.transform.position.x + changeDirectionDistance)
				enemy_props.action = EnemyAction.MOVE_LEFT;
			if (transform.position.x <= chase_target.transform.position.x - changeDirectionDistance)
				enemy_props.action = EnemyAction.MOVE_RIGHT;
		}
	}
	
	public void GoHome(){
		// Exactly at the home coordinate both tests pass, and the second one wins, so MOVE_UP or
		// MOVE_RIGHT is chosen.
		if (enemy_props.is_vertical_move){
			if (transform.position.y >= home_point.transform.position.y)
				enemy_props.action = EnemyAction.MOVE_DOWN;
			if (transform.position.y <= home_point.transform.position.y)
				enemy_props.action = EnemyAction.MOVE_UP;
		}else{
			if (transform.position.x >= home_point.transform.position.x)
				enemy_props.action = EnemyAction.MOVE_LEFT;
			if (transform.position.x <= home_point.transform.position.x)
				enemy_props.action = EnemyAction.MOVE_RIGHT;
		}
	}
	
	public bool IsRight(){
		return is_right;
	}
	
	public bool IsAttackTarget(){
		return is_attack_target;
	}
	#endregion
	
	// -----------
	#region	SETTERS
	public void SetHomePoint( GameObject point ){
		// Also snaps the enemy to the home point's height right away, before Start runs.
		home_point = point;
		float y_point = home_point.transform.position.y;
		transform.position = new Vector3(transform.position.x, y_point, transform.position.z);
	}
	
	public void SetAttackRange( float number ){
		attack_range = number;
	}
	
	public void SetSearchRange( float number ){
		search_range = number;
	}
	
	public void SetReturnHomeRange( float number ){
		return_home_range = number;
	}
	#endregion
	
	public void OnDrawGizmos(){
		// Editor-only view of the ranges. The home sphere is drawn only when a home point exists.
		if (gizmo_toggles){
			// draw red sphere for attack range
			Gizmos.color = Color.red;
			Gizmos.DrawWireSphere(transform.position, attack_range);
			// draw blue sphere for search range
			Gizmos.color = Color.blue;
			Gizmos.DrawWireSphere(transform.position, search_range);
			// Draw sphere to home, with the return home range
			Gizmos.color = Color.green;
			if(home_point)
				Gizmos.DrawWireSphere(home_point.transform.position, return_home_range);
		}

	}
	
}
