/*
 * A wall that, once DoAction starts it, rises along its local Y axis, faster when far from the
 * player, and goes back to its start with the sky backdrop when idle. Start caches both start
 * positions and the player's transform, and Update acts on flags set by DoAction, Stop and the
 * player trigger.
 */
using UnityEngine;
using System.Collections;



[AddComponentMenu ("TKR_GAME/Scripts/Items/DeadWall")]

[System.Serializable]
public class DeadWall : MonoBehaviour 
{
	public float 	speed = 3f;
	private float	current_speed;

	private bool		action , stop;
	private bool 		isDark;
	private Vector3 	start_pos;	
	private GameObject 	back_sky;
	private Vector3		back_sky_pos = Vector3.zero;
	private Transform	target;

	//Initialisation des variables a l'etat de d√©part
	public virtual void Start () 
	{
		start_pos 		= transform.position;
		back_sky		= GameObject.FindGameObjectWithTag ("Background_sky");
		back_sky_pos	= back_sky.transform.position;
		target = ((TikratorControllerFinal)FindObjectOfType(typeof(TikratorControllerFinal))).gameObject.transform;
	}

	//Gestion des mouvements sur l'axe Y
	public virtual void Update () 
	{
		// The else pairs with the inner if, so each frame the wall is not stopped and not in
		// action, wall and sky go back to their start and isDark is cleared.
		if(!stop)
		 if ( action )
		 {
			float distance = Vector3.Distance(transform.position , target.position);
			
			// With speed 3 the wall climbs 5.25 units per second beyond 125 units from the player
			// and 1.5 within that range.
			if (distance > 125)
			 current_speed = speed * 1.75f;
			else 
			 current_speed = speed * 0.5f;

			transform.Translate(new Vector3(0 , current_speed * Time.deltaTime , 0));
		 }
		else
		{
			   if (renderer) renderer.enabled = false;
			   transform.position = start_pos;
			   back_sky.transform.position = back_sky_pos;
	           if (renderer) renderer.enabled = true;
			   action = false;
			   isDark = false;
		}
	}
	
	//Action de la partie, recuperer du controller
	public virtual void DoAction () 
	{
		if(!action)
			action = true;
	}
	
	public virtual void MakeDark ()
	{
      if (!isDark)
	  {
		  isDark = true;
	      // Slides the sky 3970 units along Z over one second; isDark blocks repeats until the
	      // idle branch of Update clears it.
	      Hashtable options = iTween.Hash("z" , back_sky.transform.position.z + 3970 , "time" , 1f , "easetype" , "easeInSine");
		  iTween.MoveTo(back_sky, options);
	  }
	}
	
	public virtual void Stop ()
	{
	  stop = true;	
	}
	
	public virtual bool IsInAction ()
	{
	  return action;	
	}

	public virtual bool IsDark ()
	{
	  return isDark;	
	}
	
	public virtual void OnTriggerEnter (Collider other) 
	{
		if (other.tag.Equals("Tikrator"))
		{
		    StartCoroutine(((TikratorProperties)other.GetComponent(typeof(TikratorProperties))).RemoveLive());
			action = false;
		}
	}
}
