/*
 * A locked gate that opens when the player arrives holding a key. Start finds the player's
 * properties and the Lock and Fence children; each trigger enter or stay frame either starts
 * OpenDoor, which punches and hides the lock then lowers the fence, or just shakes the lock when
 * no key is held. opened is never cleared, so the gate opens once.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu ("TKR_GAME/Scripts/Items/Unlock Door")]

[System.Serializable]
public class UnlockDoor : MonoBehaviour 
{
	public AudioClip sound_open;
	private GameObject lock_door;
	private GameObject fence_door;
	private bool opened = false;
	private Hashtable options;
	private TikratorProperties tikra_props;
	
	public virtual void Start () 
	{
	   tikra_props = (TikratorProperties)(FindObjectOfType(typeof(TikratorProperties)));

     lock_door	=	transform.FindChild("Lock").gameObject;
     fence_door =   transform.FindChild("Fence").gameObject;
	}

	public virtual void Update () 
	{
	}
	
	/// <summary>
	/// Runs every frame the keyless player stays in the trigger, starting a fresh one-second shake
	/// each time.
	/// </summary>
	void TryOpenDoor ()
	{
		    options = iTween.Hash("x"	, 	0.5f, 
		    				  	  "y"	, 		0.5f,
		    					  "z"	,		0.5f,
		    					  "transition"	,	"easeInOutExpo",
		                          "time", 1);
	        iTween.ShakePosition(lock_door , options);			
	}
	
	IEnumerator OpenDoor ()
	{
		// Stay calls this every frame; opened is set at once, so only the first call gets past
		// this check.
		if ( !opened )
		{
			opened = true;
			options = iTween.Hash ("x" 			, 		2.5f, 
		    					   "y"		,		2.5f,
								   "transition",	"easeInOutExpo",
			                       "time" , 1.5f);
	        iTween.PunchPosition(lock_door , options);
			yield return new WaitForSeconds(0.5f);
		  // The lock is hidden half a second after its punch starts, then the fence sinks 7 units
		  // over three seconds while the open sound plays.
		  lock_door.SetActive(false);
		  StartCoroutine(((AudioPlayer)(FindObjectOfType(typeof(AudioPlayer)))).PlayDelay(sound_open));
          options = iTween.Hash("y"			,	fence_door.transform.position.y - 7,
								"transition", 	"easeInExpo",
		                        "time", 3);
	      iTween.MoveTo(fence_door , options);
		}
	}
	
	public virtual  void  OnTriggerEnter (Collider other)
	{
		if ( other.tag.Equals("Tikrator")) 
		{
			if ( tikra_props.HasKey() )
			{
			  StartCoroutine(OpenDoor());
			}
			else
			{
			  TryOpenDoor();
			}		
	    }
	}
	
	public virtual  void  OnTriggerStay (Collider other) 
	{
		if ( other.tag.Equals("Tikrator")) 
		{
			if ( tikra_props.HasKey() )
			{
			  StartCoroutine(OpenDoor());
			}
			else
			{
			  TryOpenDoor();
			}		
	    }
	}
	
}
