using UnityEngine;
using System.Collections;

[AddComponentMenu ("TKR_GAME/Scripts/Items/Action Button")]

[System.Serializable]
public class PushButtonGame : MonoBehaviour 
{
	//Son generer pendant l'action du bouton
	public AudioClip sound_FX;
	public GameObject target;//Ojbet target qui doit se deplacer
	private Transform destination;//Point de destination pour l'objet target
	public TypeActionMove type = TypeActionMove.NONE;//Choisir le type d'action, se deplacer, descendre ou descendant de puis le chemin
	public float speed_move 		= 	3f;//Vitesse de déplacement total
	public float distance_move		=	5f;//Difference de hauteur entre la position du bouton & sa position
	private bool do_action = false;//Se deplacer ???
	
	private Vector3 start_pos_target;//Position initiale de l'objet target
	private Vector3 start_pos_button;//Position initiale du bouton
	private Hashtable options;//Options pour itween
	
	private GameObject button_push;//Bouton a appuyer
	
	
	//Action qui se deroule au lancement
	public virtual void Start () 
	{
		// The target, a "Destination_point" child and a "Bouton" child must exist, or Start fails.
		start_pos_target 	= 	target.transform.position;
		destination 		= 	transform.FindChild("Destination_point");
		button_push			=	transform.FindChild("Bouton").gameObject;
		start_pos_button	=	button_push.transform.position;
	}
	
	//Gerer des actions en continue, mais pas encore utilisé
	public virtual void Update () 
	{
	}
	
	//Fonction utils pour faire des déplacements
	private void MoveTo (Vector3 position) 
	{
		// Each call starts a new iTween move of the target over speed_move seconds, from wherever
		// it is now.
		options = iTween.Hash("position" , position , "time" , speed_move , "transition" , "easeInOutElastic");
		if(target)
	      iTween.MoveTo(target , options);
	}
	
	//Action lors de l'entree dans la zone d'action du bouton, seulement le bruitage.
	public virtual void OnTriggerEnter (Collider other) 
	{
		// Entering only plays the sound; moving starts in OnTriggerStay.
		if ( other.tag.Equals("Tikrator") || other.tag.Equals("BlocMovable"))
		   ((AudioPlayer)this.GetComponent(typeof(AudioPlayer))).PlayHere(sound_FX);
	}
	
	//Se deplacer a son origine.
	public virtual void OnTriggerExit (Collider other) 
	{
		if (other.tag.Equals("Tikrator") || other.tag.Equals("BlocMovable"))
	    {
			// Leaving springs the button back up and sends the target back to its start.
			options = iTween.Hash("y" , start_pos_button.y , "time" , 1.5f , "easetype" , "easeOutElastic");
	        iTween.MoveTo(button_push , options);
		    MoveTo(start_pos_target);
	    }
	}
	
	//Action lors d'un trigger constant dans la zone, impliquant un déplacement
	public virtual void OnTriggerStay (Collider other) 
	{
		if (other.tag.Equals("Tikrator") || other.tag.Equals("BlocMovable"))
	    {
			// Exact position equality, so the button keeps being pressed and the move restarted
			// every physics step until the target sits exactly on the destination.
			if ( !target.transform.position.Equals(destination.position) )
			{
			  // Each step aims one unit below the button's start, where it rests while stood on.
			  options = iTween.Hash("y" , start_pos_button.y - 1 , "time" , 1.5f , "easetype" , "easeInElastic");
	          iTween.MoveTo(button_push , options);
		      MoveTo(destination.position);		
			}
	    }
		
		if ( other.tag.Equals("BlocMovable") )
		{
			Transform child		= transform.GetChild(0);
			float distance 		= Vector3.Distance(child.transform.position, other.transform.position);
			// A pushed block within 3.25 units of the first child is made kinematic so it stays on
			// the button.
			if ( distance <= 3.25f )
			 other.gameObject.rigidbody.isKinematic = true;
		}	
	}
}
