/*
 * Moves a level object in the way the movement field selects: spinning pickups, oscillating
 * platforms, blocks that drop and reset, shaking, pushable and breakable blocks. Start stores the
 * rest position that oscillation, falling and pushing measure from, and copies the type of a
 * sibling ItemPickup to choose the spin axis. Other objects drive it through DoMovement, DoPush,
 * DoDestroy and the trigger callbacks.
 */
using UnityEngine;
using System.Collections;


[AddComponentMenu ("TKR_GAME/Scripts/Items/Action")]

[System.Serializable]
public class ItemAction : MonoBehaviour 
{
	public GameObject 	smoke_destroy;
	public AudioClip 	sound_destroy;
	public MovementType movement = MovementType.NONE;
	private bool 		moveable;
	public 	float		move_range 		=	5f;	//Utiliser pour le mouvement vertical, horizontal
	public	float		height_fall 	= 	5f; //Utiliser pour la chute de l'objet 
	public	float		speed_move 		= 	1f; //Vitesse en seconde de la chute 
	public	float		speed_rotate 	= 	2f;	//Utiliser pour la rotation de l'objet 
	
	private 			Hashtable options;
	private				Vector3	my_position = Vector3.zero;
	private				bool	done = true;
	private				GameObject pouf;
	private				ItemsType type_item;
	
    //Initialise la position de l'objet
	public virtual void Start () 
	{
		my_position = transform.position;
		// Physics.gravity is global, so this changes gravity for every rigidbody; a falling block
		// sets it again to -20.
		if ( movement.Equals(MovementType.MOVEABLE) )
		 Physics.gravity = new Vector3(0,-60,0);
		
		ItemPickup item = (ItemPickup)(gameObject.GetComponent(typeof(ItemPickup)));
		if(item)
		 type_item = item.type;
	}
	
	//Mouvement en fonction du type choisis
	public virtual void Update () 
	{
	 switch ( movement )
	 {
		case MovementType.ROTATION:
			DoRotate();
		break;
		
		case MovementType.HORIZONTAL:
		{
			// Sin is mapped to 0..1, so x swings between start x and start x plus move_range; with
			// move_range 5 and sin at 0, x is 2.5 past the start.
			float val = (Mathf.Lerp(0, move_range, Mathf.Sin(Time.time * speed_move) * 0.5f + 0.5f)) + my_position.x;
			Vector3 pos = transform.position;
			pos.x = val;
			transform.position = pos;
		}
		break;

		case MovementType.VERTICAL:
		{
			float val2 = (Mathf.Lerp(0, move_range, Mathf.Sin(Time.time * speed_move) * 0.5f + 0.5f)) + my_position.y;
			Vector3 pos2 = transform.position;
			pos2.y = val2;
			transform.position = pos2;			
		}
		break;

		case MovementType.FALL:
			// Set off by DoMovement: the body falls until it is height_fall from its start, then
			// is snapped back with the renderer hidden and made kinematic until the next call.
			if ( !done ) 
			{
				Physics.gravity = new Vector3(0,-20,0);
				rigidbody.isKinematic = false;
				if ( Vector3.Distance(my_position , transform.position) >= height_fall )
				{
				  renderer.enabled = false;
				  transform.position = my_position;
				  rigidbody.isKinematic = true;
			      renderer.enabled = true;				
				  done = true;
				}
			}
		break;

		case MovementType.SHAKE:
			{
				options = iTween.Hash("x" , 0.5f , "y" , 0.5f , "time" , speed_move);
				iTween.ShakePosition(gameObject , options);
			}
		break;
		
		case MovementType.MOVEABLE:
		    // While the player is in the trigger, only rotation and Z are locked so the block
		    // slides in X and Y; otherwise position is frozen too.
		    if ( moveable )
			 rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionZ;  
			else
			 rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePosition;
		break;         
	 }
	}
	
	private void DoRotate () 
	{
    	if (type_item.Equals(ItemsType.COINS) || (type_item.Equals(ItemsType.KEY)))
         transform.Rotate(0, 0 , speed_rotate);
		   
	    if ( type_item.Equals(ItemsType.HEART) || type_item.Equals(ItemsType.BIG_BALL) || type_item.Equals(ItemsType.RAFALE_BALL) || type_item.Equals(ItemsType.EXTRA_HEART) )	
		 transform.Rotate(0,  speed_rotate , 0);
	   
	}
	
	/// <summary>
	/// Shakes, sinks height_fall over speed_move seconds a second later, waits three seconds, then
	/// returns to the rest height.
	/// </summary>
	public virtual IEnumerator DoPush() 
	{
 		options = iTween.Hash("x" , 0.5f , "y" , 0.5f , "time" , 0.5f);
		iTween.ShakePosition(gameObject , options);
		yield return new WaitForSeconds(1f);
		
		options = iTween.Hash("y" , transform.position.y - height_fall , "easetype" , "easeInSine"   , "time" , speed_move);
		iTween.MoveTo(gameObject , options);

		yield return new WaitForSeconds(3f);
		
		options = iTween.Hash("y" , my_position.y , "time" , speed_move);
	    iTween.MoveTo(gameObject , options); 
	}
	
	public virtual void DoMovement () 
	{
	   done = false;	
	}
	
	public virtual void DoSound () 
	{
	  if ( movement.Equals(MovementType.DESTROYABLE) )	
	   ((AudioPlayer)(FindObjectOfType(typeof(AudioPlayer)))).PlayHere(sound_destroy);
	}
	
	public virtual void DoDestroy () 
	{
		TikratorProperties tikra_props = (TikratorProperties)(FindObjectOfType(typeof(TikratorProperties)));
		
		// Breaks only while the player has the big ball; the object goes after a fifth of the
		// clip's length, 0.2 s for a 1 s clip, while the clip plays at four times speed.
		if ( tikra_props.IsBigBall() )
	   {
		  Destroy(gameObject , animation["BlocBreakable"].length*0.2f);
		  animation["BlocBreakable"].speed = 4f;
		  animation.CrossFade("BlocBreakable");
		  pouf = (GameObject)Instantiate(smoke_destroy , gameObject.transform.position , Quaternion.identity);
		  Destroy(pouf , 1f);
	   }
	}
	
	public virtual  void  OnTriggerEnter (Collider other) 
	{
		if (other.tag.Equals("Tikrator") && movement.Equals(MovementType.MOVEABLE))
		  moveable = true;
	}
	
	public virtual void  OnTriggerExit (Collider other) 
	{
		if ( other.tag.Equals("Tikrator") && movement.Equals(MovementType.MOVEABLE))
		 moveable = false;
	}	
	
	public virtual bool IsMoveable () 
	{
	  return moveable;	
	}
	public virtual void SetMoveable (int state) 
	{
	   moveable = (state == 1) ;	
	}
}
