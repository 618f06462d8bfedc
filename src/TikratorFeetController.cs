/*
 * Reports ground contact from a trigger collider to the first TikratorControllerFinal found in the
 * scene. Entering a Wall, BlocMovable, Ground or Platform trigger sets its grounded flag, and
 * leaving one clears it. Every contact tag is also printed to the log.
 */
using UnityEngine;

[System.Serializable, AddComponentMenu("TKR_GAME/Controller/Tikrator Feet")]
public class TikratorFeetController : MonoBehaviour 
{
	private TikratorControllerFinal tikra_ctrls;
	
	// ----- DEFAULT METHODS
	public virtual void Start()
	{
		if(!tikra_ctrls) tikra_ctrls = FindObjectOfType(typeof(TikratorControllerFinal)) as TikratorControllerFinal;
	}

	public virtual void Update () 
	{
	
	}
	// -----

	public virtual void OnTriggerEnter(Collider other)
	{
		print("TOUCH ENTER TKR = "+other.tag);
		// Tag checks are exact strings.
		if(other.tag.Equals("Wall")
		|| other.tag.Equals("BlocMovable")
		|| other.tag.Equals("Ground")
	    || other.tag.Equals("Platform")
		) tikra_ctrls.SetGrounded(1);
	}
	
	public virtual void OnTriggerExit(Collider other)
	{
		print("TOUCH EXIT TKR = "+other.tag);
		if(other.tag.Equals("Wall")
		|| other.tag.Equals("BlocMovable")
		|| other.tag.Equals("Ground")
	    || other.tag.Equals("Platform")
		) tikra_ctrls.SetGrounded(0);
	}
}
