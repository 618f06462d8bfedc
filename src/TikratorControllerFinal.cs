/*
 * Moves the player character with a CharacterController each Update. ApplyControls reads the
 * on-screen controls or the keyboard into axes and buttons; then ground movement, jumping,
 * climbing, gravity and animations are decided, and a single Move applies the velocity. Moving
 * platforms carry the character by measuring how the platform moved since the last frame, using
 * the point recorded after the previous Move and the platform found by OnControllerColliderHit
 * during it. Shots, block pushes and sounds go through the sibling TikratorProperties and
 * AudioPlayer, whose sound_list indices 0, 3, 4 and 5 are used.
 */
using UnityEngine;

[System.Serializable, AddComponentMenu("TKR_GAME/Controller/TikratorFinal")]
public class TikratorControllerFinal : MonoBehaviour 
{
	public GameObject jump_smoke;
	
	public float speed_run 		= 10;
	public float jump_height 	= 5;
	public float gravity 		= 50.0f;
	/// <summary>
	/// Downward speed is clamped to this each frame; with 20, velocity.y never goes below -20 after
	/// gravity.
	/// </summary>
	public float maxFallSpeed 	= 20.0f; // terminal velocity
	public float rotationSmoothing = 10;
	
	public float pushPower = 5;
	public FireParameter fire;
	public GuiControls gui_move;
	
	private float X_axis;
	private float Y_axis;
	private bool button_fire = false;
	private bool button_jump = false;
	
	private Weapon_hero weapon_launcher;
	private GameObject munition;
	private bool is_firing = false;
	/// <summary>
	/// Holds the earliest time the next shot is allowed, not the time of the last shot.
	/// </summary>
	private float lastFire; // track time of previous fire!!
	
	private bool is_jumping = false;
	private float lastJump; // track time of previous jump!!

	private bool canJump = false;
	private float jumpCount = 0;
	
	private bool grounded;

	private Vector3 fire_direction;
	private Transform fire_hand;
	
	private float current_power;
	private Vector3 start_position;
	/// <summary>
	/// Either -1 or 1, taken from the sign of velocity.x; -1 counts as looking forward.
	/// </summary>
	private int move_direction = -1;
	private Vector3 velocity = Vector3.zero;
	private bool enabled_climb = false;
	
	private float after_hit_force_down = 1;
	
	private CharacterController controller;
	private TikratorProperties tikra_props;
	
	/// <summary>
	/// Set only during controller.Move through OnControllerColliderHit and cleared before each
	/// Move, so it names a platform only if the character landed on it in the latest Move.
	/// </summary>
	private Transform activePlatform;
	
	private Vector3 activeLocalPlatformPoint;
	private Vector3 activeGlobalPlatformPoint;
	private Quaternion activeLocalPlatformRotation;
	private Quaternion activeGlobalPlatformRotation;

	
	// ----- DEFAULT METHODS
	public virtual void Awake()
	{
		activeLocalPlatformPoint = Vector3.zero;
		activeGlobalPlatformPoint = Vector3.zero;
		
		start_position = transform.position;
		controller = GetComponent(typeof(CharacterController)) as CharacterController;
		
		tikra_props = GetComponent(typeof(TikratorProperties)) as TikratorProperties;
		
		weapon_launcher = GetComponent(typeof(Weapon_hero)) as Weapon_hero;
		
		activePlatform = null;
		
		// DoFire spawns shots from this hand, so the rig must contain this exact bone path.
		fire_hand = transform.FindChild("GlobalMove01/Joints01/bn_hip01/bn_neck01/bn_l_arm01/bn_l_elbow01/bn_l_wrist01/bn_l_hand01/bn_l_mid_a01");
	}
	
	public virtual void Update()
	{
		ApplyControls();
		
		if(button_fire) tikra_props.PlayAnimation("TKR@Fire");
		
		// grounded is reassigned from the controller every frame, so a value set through
		// SetGrounded lasts only until the next Update.
		grounded = controller.isGrounded;
		
		if(grounded)
		{
			enabled_climb = false;
			// On the ground only horizontal input counts, and vertical speed restarts from zero
			// before gravity is added below.
			velocity = new Vector3(X_axis, 0, 0);
			velocity *= speed_run;
			
			if(velocity.x > 0 || velocity.x < 0)
			{
				tikra_props.PlayAnimation("TKR@Run");
				if(is_firing) tikra_props.PlayAnimation("TKR@Fire");
			}
			else
			{
				tikra_props.PlayAnimation("TKR@Static");
				if(is_firing) tikra_props.PlayAnimation("TKR@Fire");
			}
			
			if(button_jump
			&& !enabled_climb
			&& is_jumping == false
			)
			{
				is_jumping = true; // blocage javasucre speed jump
				
				// The launch speed that reaches jump_height under gravity: with 5 and 50 this is
				// sqrt(500), about 22.4 units per second.
				velocity.y = Mathf.Sqrt( 2 * jump_height * gravity);
				
				if(activePlatform)
				{
					Rigidbody body = activePlatform.rigidbody;
					if(body)
					{
						float vel = activePlatform.rigidbody.velocity.y;
						
						// Only a rising platform adds to the jump, scaled by 1.4; a still or
						// descending platform adds nothing.
						if(vel > 0)
						{
							vel *= 1.4f;
							velocity.y += vel;
						}
					}
				}
				
				GameObject smoke = Instantiate(jump_smoke, transform.position, transform.rotation) as GameObject;
				Destroy(smoke, 0.5f);
				
				tikra_props.PlayAnimation("TKR@Jump");
				((AudioPlayer)GetComponent(typeof(AudioPlayer))).PlayHere(tikra_props.sound_list[0]);
			}
			
			is_jumping = false; // blocage javasucre speed jump
			
			canJump = true;
		}
		else // Is Falling...
		{
			velocity.x = X_axis;
			// In the air, horizontal speed is 1.25 times the running speed: 12.5 with speed_run
			// 10.
			velocity.x = velocity.x * (speed_run * 1.25f);
			
			// Climing mode
			if(enabled_climb)
			{
				// A quarter turn about y from the way the hero was running.
				transform.rotation = Quaternion.Euler(0, move_direction * 90 + 90, 0);
				// Climbing replaces the whole velocity with both input axes, and gravity is
				// skipped below, so with no input the character hangs still.
				velocity = new Vector3(X_axis, Y_axis, 0);
				velocity *= speed_run;
				
				if(velocity.x == 0
				&& velocity.y == 0
				)
				{
					tikra_props.PlayAnimation("TKR@Static");
				}
				else
				{
					tikra_props.PlayAnimation("TKR@Grimper");
				}
			}
			
			if(is_firing) tikra_props.PlayAnimation("TKR@Fire");
		}
		
		// Zero horizontal velocity leaves move_direction unchanged, so the character keeps facing
		// its last way.
		if(velocity.x > 0) move_direction = 1;
		if(velocity.x < 0) move_direction = -1;
		
		// Rotation smooth! Changes direction...
		if(velocity.sqrMagnitude != 0 // not climbing mode actived
		&& !enabled_climb
		) transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(new Vector3(move_direction, 0, 0)), Time.smoothDeltaTime * rotationSmoothing);
		
		// after hit down!!!
		if((controller.collisionFlags & CollisionFlags.Above) != 0)
		{
			// Hitting a ceiling cancels upward speed and starts the fall at -after_hit_force_down,
			// -1 by default.
			velocity.y = 0;
			velocity.y = velocity.y - after_hit_force_down;
		}
		
		// gravity, fall
		if(!enabled_climb)
		{
			velocity.y = velocity.y - gravity * Time.deltaTime;
			velocity.y = Mathf.Max (velocity.y, -maxFallSpeed);
		}
		
		// legacy platform!!!
		if(activePlatform != null)
		{
			// The stored local point is re-projected through the platform's current transform. Its
			// difference from last frame's global point is the platform's displacement, applied
			// before the character's own Move.
			Vector3 newGlobalPlatformPoint = activePlatform.TransformPoint(activeLocalPlatformPoint);
			Vector3 moveDistance = (newGlobalPlatformPoint - activeGlobalPlatformPoint);
			if (moveDistance != Vector3.zero)controller.Move(moveDistance);
			
			Quaternion newGlobalPlatformRotation = activePlatform.rotation * activeLocalPlatformRotation;
			Quaternion rotationDiff = newGlobalPlatformRotation * Quaternion.Inverse(activeGlobalPlatformRotation);
			// Removes any tilt from the platform's rotation change, keeping the character's up
			// axis so that only turning about it carries over.
			rotationDiff = Quaternion.FromToRotation(rotationDiff * transform.up, transform.up) * rotationDiff;
			
			transform.rotation = rotationDiff * transform.rotation;
		}
		
		// Cleared so that only a platform hit during the following Move is tracked for the next
		// frame.
		activePlatform = null;
		controller.Move(velocity * Time.deltaTime);
		
		// legacy platform!!!
		if(activePlatform != null)
		{
			// Recorded after Move so the next frame can measure how far the platform moved and
			// turned in between.
			activeGlobalPlatformPoint = transform.position;
			activeLocalPlatformPoint = activePlatform.InverseTransformPoint(transform.position);
			
			activeGlobalPlatformRotation = transform.rotation;
			activeLocalPlatformRotation = Quaternion.Inverse (activePlatform.rotation) * transform.rotation;
		}
	}
	
	public virtual void FixedUpdate() 
	{
		
	}
	// -----

	public virtual void ApplyControls()
	{
		// The GUI path keeps the previous axis and button values for any control left unassigned.
		// The keyboard path uses GetButtonDown, so jump and fire are true only on the frame the
		// button goes down.
		if(gui_move.enable)
		{
			if(gui_move.crossPad)
			{
				// The horizontal axis is inverted, matching the keyboard branch.
				X_axis = -(gui_move.crossPad.GetX());
				Y_axis = gui_move.crossPad.GetY(); // climb
			}
			
			if(gui_move.buttonFire)
			{
				button_fire = gui_move.buttonFire.IsPressed();
			}
			
			if(gui_move.buttonJump)
			{
				button_jump = gui_move.buttonJump.IsPressed();
			}
		}
		else
		{
			X_axis = -Input.GetAxisRaw("Horizontal");
			Y_axis = Input.GetAxisRaw("Vertical");
			
			button_jump = Input.GetButtonDown("Jump");
			button_fire = Input.GetButtonDown("Fire1");
		}
	}
	
	public virtual void DoFire()
	{
		// Rate limit: with fire_rate 0.5, a shot at time 3.0 blocks the next one until after 3.5.
		if(Time.time > lastFire)
		{
			lastFire = Time.time + fire.fire_rate;
				
			// The spawn point is offset from the hand toward the side the character faces.
			if(IsLookForward()) fire_direction = fire_hand.position + new Vector3(-1.5f,0,1.25f); // OFFSET!!! origin position!
			else fire_direction = fire_hand.position + new Vector3(1.5f,0,-1.25f); // OFFSET!!! origin position!
			// With the defaults this gives 10 + 10 × 1.25 = 22.5, and the shot receives 0.75 of
			// that, 16.875.
			current_power = fire.power_fire + (speed_run * 1.25f);
			
			munition = Instantiate(fire.normal_ball, fire_direction, Quaternion.identity) as GameObject;
			// weapon_launcher is replaced by the new projectile's Weapon_hero, so the prefab must
			// carry one.
			weapon_launcher = munition.GetComponent(typeof(Weapon_hero)) as Weapon_hero;
			
			if(tikra_props.hasBigFire)
			{
				((AudioPlayer)GetComponent(typeof(AudioPlayer))).PlayHere(tikra_props.sound_list[4]);
				
				weapon_launcher.Fire(true, current_power * 0.75f, IsLookForward());
			}
			else
			{
				((AudioPlayer)GetComponent(typeof(AudioPlayer))).PlayHere(tikra_props.sound_list[3]);
				
				weapon_launcher.Fire(false, current_power * 0.75f, IsLookForward());
			}
		}
	}
	
	/// <summary>
	/// Returns the dominant pad axis with its sign, and ties go to y. For x -0.3 and y 0.8 it
	/// returns 0.8; for x -0.9 and y 0.2 it returns -0.9.
	/// </summary>
	public virtual float CrossPadInput(PlaneCrossPad pad)
	{
		Vector2 val = Vector2.zero;
		
		val.x = pad.GetX() <= 0 ? -pad.GetX() : pad.GetX();
		val.y = pad.GetY() <= 0 ? -pad.GetY() : pad.GetY();
		
		int sign_x = pad.GetX() <= 0 ? -1 : 1;
		int sign_y = pad.GetY() <= 0 ? -1 : 1;
		
		return val.x <= val.y ? val.y * sign_y : val.x * sign_x;
	}
	
	/// <summary>
	/// Applies the same rule as CrossPadInput to the joystick position.
	/// </summary>
	public virtual float JoyStickInput(Joystick joystick)
	{
		Vector2 val = Vector2.zero;
		
		val.x = joystick.position.x <= 0 ? -joystick.position.x : joystick.position.x;
		val.y = joystick.position.y <= 0 ? -joystick.position.y : joystick.position.y;
		
		int sign_x = joystick.position.x <= 0 ? -1 : 1;
		int sign_y = joystick.position.y <= 0 ? -1 : 1;
		
		return val.x <= val.y ? val.y * sign_y : val.x * sign_x;
	}
	
	public virtual void OnControllerColliderHit(ControllerColliderHit hit)
	{
		// Only a downward move onto a mostly upward-facing surface, with a normal y above 0.5,
		// counts as standing on a platform.
		if(hit.moveDirection.y < -0.9f
		&& hit.normal.y > 0.5f
		)
		{
			activePlatform = hit.collider.transform;
		}
		
		if(hit.transform.tag.Equals("BlocMovable")) PushBloc(hit);
		if(hit.transform.tag.Equals("Platform"))
		{
			ItemAction action = hit.gameObject.GetComponent(typeof(ItemAction)) as ItemAction;
			// ONLY ONE POINT CONTACT! TO START!
			if(action && action.movement.Equals(MovementType.PUSH)) StartCoroutine(action.DoPush());
		}
	}
	
	private void PushBloc(ControllerColliderHit hit)
	{
		Rigidbody body = hit.collider.attachedRigidbody;
		
		// Kinematic or body-less objects are never pushed, and a mostly downward move, such as
		// standing on the block, does not push it either.
		if(body == null || body.isKinematic) return;
		
		if(hit.moveDirection.y < -0.3f) return;
		
		Vector3 blocDir = hit.moveDirection;
		// Only the x component of the contact direction pushes.
		blocDir = new Vector3(blocDir.x, 0, 0);
		
		Vector3 assign = blocDir * pushPower;
		// Velocity is set only while the block is not already much faster than the push. With
		// pushPower 5 and a unit x direction, assign is (5,0,0), so a block moving at up to about
		// 5.59 per second is pushed again.
		if(body.velocity.sqrMagnitude <= assign.sqrMagnitude * 1.25f)
		{
			((ItemAction)hit.gameObject.GetComponent(typeof(ItemAction))).SetMoveable(1);
		
			body.velocity = assign;
			
			StartCoroutine(((AudioPlayer)GetComponent(typeof(AudioPlayer))).PlayDelay(tikra_props.sound_list[5]));
			tikra_props.PlayAnimation("TKR@Push");
		}
	}
	
	public virtual int GetMoveDirection(){ return move_direction; }
	/// <summary>
	/// Only 1 sets grounded; any other value clears it.
	/// </summary>
	public virtual void SetGrounded(int state){ grounded = state == 1; }
	public virtual bool IsLookForward(){ return move_direction < 0; }
	public virtual void CanClimb(bool state){ enabled_climb = state; }
	public virtual void SetFiring(int state){ is_firing = state == 1; }
	public virtual Vector3 GetVelocity(){ return velocity; }
}
