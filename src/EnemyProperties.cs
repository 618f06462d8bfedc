/*
 * Drives one enemy as a per-frame state machine: Update runs DoAction, which turns the current
 * EnemyAction into calls on the sibling EnemyController plus a matching animation cross-fade. The
 * action changes from outside the switch: trigger contacts with instruction blocks, go-back zones
 * and solid scenery set it, and AddDamage sets DEAD. Start must cache the EnemyController before
 * the first Update, because every branch of DoAction dereferences it. The untouchable flag only
 * decides whether the player's collider is ignored on trigger entry.
 */
using UnityEngine;

[System.Serializable, AddComponentMenu("TKR_GAME/Properties/Enemy")]
public class EnemyProperties : MonoBehaviour 
{	
	public EnemyType type = EnemyType.HEDGEHOG;
	public bool is_vertical_move;
	public EnemyAction action = EnemyAction.NONE;
	
	public float health = 4;
	public float damage = 0.5f;
	public float death_force = 5;
	
	/// <summary>
	/// Toggled by SetUnTouchable and SetTouchable; read in OnTriggerEnter to ignore collisions with
	/// the Tikrator-tagged collider.
	/// </summary>
	private bool untouchable = false;

	private EnemyController enemy_ctrls;

	// ----- DEFAULT METHODS
	public virtual void Start()
	{
		enemy_ctrls = GetComponent(typeof(EnemyController)) as EnemyController;
	}
	public virtual void Update () 
  	{
		DoAction();
	}
	// -----
	
	public virtual void AddDamage(float damage_value)
	{
		// Damage is only subtracted while health is above 1, and a hit at 1 or less switches to
		// DEAD instead. With health 1.5 and hits of 0.5, the first hit leaves 1.0, and the next
		// finds 1.0 not above 1 and sets DEAD.
		if(health > 1)
		{
			health -= damage_value;
		}
		else
		{
			action = EnemyAction.DEAD;
		} 
	}
	
	public virtual void DoAction()
	{
		// Runs every frame, so each case re-issues its controller call and cross-fade until
		// something else changes action.
		switch(action)
		{
			case EnemyAction.MOVE_LEFT:
				enemy_ctrls.PatrolLeft();
				
				// The four MOVE cases differ only in the patrol call. Each picks the run clip
				// while IsAttackTarget is true and the walk clip otherwise, except BIRD, which
				// plays the same fly clip either way.
				if(enemy_ctrls.IsAttackTarget()
				)
				{
					if(type.Equals(EnemyType.BIRD)) GetComponent<Animation>().CrossFade("Papangue@Fly");
					else if(type.Equals(EnemyType.SPIDER)) GetComponent<Animation>().CrossFade("Run");
					else GetComponent<Animation>().CrossFade("Tangue@Run");
				}
				else
				{
					if(type.Equals(EnemyType.BIRD)) GetComponent<Animation>().CrossFade("Papangue@Fly");
					else if(type.Equals(EnemyType.SPIDER)) GetComponent<Animation>().CrossFade("Walk");
					else GetComponent<Animation>().CrossFade("Tangue@Walk");
				} 
				
				break;
				
			case EnemyAction.MOVE_RIGHT:
				enemy_ctrls.PatrolRight();
				
				if(enemy_ctrls.IsAttackTarget()
				)
				{
					if(type.Equals(EnemyType.BIRD)) GetComponent<Animation>().CrossFade("Papangue@Fly");
					else if(type.Equals(EnemyType.SPIDER)) GetComponent<Animation>().CrossFade("Run");
					else GetComponent<Animation>().CrossFade("Tangue@Run");
				}
				else
				{
					if(type.Equals(EnemyType.BIRD)) GetComponent<Animation>().CrossFade("Papangue@Fly");
					else if(type.Equals(EnemyType.SPIDER)) GetComponent<Animation>().CrossFade("Walk");
					else GetComponent<Animation>().CrossFade("Tangue@Walk");
				} 
				
				break;
				
			case EnemyAction.MOVE_UP:
				enemy_ctrls.PatrolUP();
				
				if(enemy_ctrls.IsAttackTarget()
				)
				{
					if(type.Equals(EnemyType.BIRD)) GetComponent<Animation>().CrossFade("Papangue@Fly");
					else if(type.Equals(EnemyType.SPIDER)) GetComponent<Animation>().CrossFade("Run");
					else GetComponent<Animation>().CrossFade("Tangue@Run");
				}
				else
				{
					if(type.Equals(EnemyType.BIRD)) GetComponent<Animation>().CrossFade("Papangue@Fly");
					else if(type.Equals(EnemyType.SPIDER)) GetComponent<Animation>().CrossFade("Walk");
					else GetComponent<Animation>().CrossFade("Tangue@Walk");
				} 
				
				break;
				
			case EnemyAction.MOVE_DOWN:
				enemy_ctrls.PatrolDOWN();
				
				if(enemy_ctrls.IsAttackTarget()
				)
				{
					if(type.Equals(EnemyType.BIRD)) GetComponent<Animation>().CrossFade("Papangue@Fly");
					else if(type.Equals(EnemyType.SPIDER)) GetComponent<Animation>().CrossFade("Run");
					else GetComponent<Animation>().CrossFade("Tangue@Run");
				}
				else
				{
					if(type.Equals(EnemyType.BIRD)) GetComponent<Animation>().CrossFade("Papangue@Fly");
					else if(type.Equals(EnemyType.SPIDER)) GetComponent<Animation>().CrossFade("Walk");
					else GetComponent<Animation>().CrossFade("Tangue@Walk");
				} 
				
				break;
				
			case EnemyAction.STOP:
				// STOP ANIMATION and IDLE
				if(enemy_ctrls.IsRight()) enemy_ctrls.IdleRight();
				else enemy_ctrls.IdleLeft();
				
				// STOP, JUMP and ATTACK have no BIRD branch, so a bird gets the non-spider clip
				// names here.
				if(type.Equals(EnemyType.SPIDER)) GetComponent<Animation>().CrossFade("Static");
				else GetComponent<Animation>().CrossFade("Tangue@Static");
				
				break;
			
			case EnemyAction.JUMP:
				// As in STOP, the facing reported by IsRight picks the right or left variant of
				// the controller call.
				if(enemy_ctrls.IsRight()) enemy_ctrls.JumpRight();
				else enemy_ctrls.JumpLeft();
				// DO JUMP
				
				if(type.Equals(EnemyType.SPIDER)) GetComponent<Animation>().CrossFade("Attack");
				else GetComponent<Animation>().CrossFade("Tangue@Attack");
				
							
				break;	
				
			// While the action stays DEAD, DeadRight or DeadLeft is called again every frame, and
			// no animation is cross-faded here.
			case EnemyAction.DEAD:
				// KILL ENEMY
				if(enemy_ctrls.IsRight()) enemy_ctrls.DeadRight();
				else enemy_ctrls.DeadLeft();
				
				break;
				
			case EnemyAction.GO_HOME:
				// back to original position
				enemy_ctrls.GoHome();
				
				break;
				
			case EnemyAction.ATTACK:
				if(enemy_ctrls.IsRight()) enemy_ctrls.AttackRight();
				else enemy_ctrls.AttackLeft();
				// DO ATTACK
				
				if(type.Equals(EnemyType.SPIDER)) GetComponent<Animation>().CrossFade("Attack");
				else GetComponent<Animation>().CrossFade("Tangue@Attack");
				
				break;
		}
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		// Instruction blocks are obeyed only while the controller's auto_move is off. A
		// GO_BACK_ZONE sends the enemy home, and any other block's integer instruction is cast
		// straight to EnemyAction, so its values must line up with that enum.
		if(other.tag.Equals("BlocInstruction")
		&& !enemy_ctrls.auto_move
		)
		{
			// go back
			if(((ZoneInstruction)other.GetComponent(typeof(ZoneInstruction))).type_zone.Equals(ZoneType.GO_BACK_ZONE)) action = EnemyAction.GO_HOME;
			else
			{
				BlocInstruction inst = other.gameObject.GetComponent(typeof(BlocInstruction)) as BlocInstruction;
				action = (EnemyAction)inst.instruction;
		
				// The extra height is written into the controller's jump_height and stays there
				// for all later jumps, not just this block's.
				if(inst.overide_jump)
				{
					// overide parameters of my controller!
					enemy_ctrls.jump_height = inst.jump_extra_height;
				}
			}
		}
			
		// Enemies with any of these tags stop colliding with one another; the equality check keeps
		// an enemy from ignoring its own collider.
		if(other.tag.Equals("Spider")
		|| other.tag.Equals("Hedgehog")
		|| other.tag.Equals("Bird")
		)
		{
			if(other.collider.Equals(collider) == false)
			{
				Physics.IgnoreCollision(other, collider);
			}
		}
		
		if(other.tag.Equals("Tikrator")
		&& untouchable
		)
		{
			Physics.IgnoreCollision(other, collider);
		}
		
		// Touching scenery with any of these tags sends the enemy home, replacing whatever action
		// was set before.
		if(other.tag.Equals("Platform")
		|| other.tag.Equals("Wall")
		|| other.tag.Equals("BlocMovable")
		|| other.tag.Equals("BlocDestroyable")
		)
		{
			action = EnemyAction.GO_HOME;
		}
	}
	public virtual void OnTriggerStay(Collider other)
	{
		// Unlike OnTriggerEnter, this ignores the Tikrator collider on every stay frame without
		// checking untouchable.
		if(other.tag.Equals("Tikrator")) Physics.IgnoreCollision(other, collider);
	}
	
	public virtual bool IsUnTouchable(){ return untouchable; }
	public virtual void SetUnTouchable(){ untouchable = true; }
	public virtual void SetTouchable() { untouchable = false; }
}
