using UnityEngine;
using System.Collections;

[AddComponentMenu ("TKR_GAME/Scripts/Items/Weapon Boss")]

[System.Serializable]
public class Weapon_boss : MonoBehaviour 
{
	public GameObject target_FX;
	private float power;
	private float	speed_move;
	private GameObject pouf;
	private int type_attack = 0;
	private bool is_stone =false;
	private Vector3	start_pos;
	private Hashtable options;
	
	public virtual void Start () 
	{
		start_pos = transform.position;
	}

	public virtual void Update () 
	{
		switch (type_attack)
		{
		  //Chute du caillou du drac
		  case 1:
 		     // A falling stone spins 7 degrees a frame and drops power units per second.
 		     transform.Rotate(new Vector3(0 , 7 , 0));
		     transform.Translate(new Vector3(0 , -power * Time.deltaTime , 0));
		  break;

		  //Effet rebond des flammes
		  case 2:
 		     // Case 2 fires one punch, then type_attack returns to 0 so it is not restarted each
 		     // frame.
 		     iTween.PunchPosition(gameObject ,  new Vector3(0 , power , 0), speed_move);
			 type_attack = 0;
		  break;
		}
	}
	
	//Fonction activant le type de chute sur l'actor
	public virtual void DoFall (float force)
	{
	  type_attack = 1;
	  power = force;
	}
	
	//Fonction activant le type de rebond sur l'actor
	public virtual void DoPush (float force , bool stone , float speed)
	{
      type_attack 	= 2;
      power 		= force;
	  is_stone		= stone;
	  speed_move	= speed;
 	}
	
	//Fonction qui cree un FX d'impact sur l'actor (dans le cas d'un conctact avec qqchose)
	public virtual void MakeFXExplosion ()
	{
	  pouf 					= (GameObject)Instantiate(target_FX , collider.transform.position , Quaternion.identity);
	  // The effect is scaled to 75 times its prefab size.
	  pouf.transform.localScale = pouf.transform.localScale * 75;
	  DestroyObject(pouf , 0.5f);
		
      // The projectile is never destroyed; it goes back to its start and idles, ready to be
      // reused.
      ResetPosition();		
	}
	
	//Action lors d'un contact entre l'actor, le decor et les ennemis
	public virtual void OnTriggerEnter (Collider other) 
	{
	  // Boss weapons ignore each other so they don't blow up on contact.
	  if ( other.tag.StartsWith("Weapon") && !other.collider.Equals(collider) )
	   Physics.IgnoreCollision(other.collider , collider);
	   
		if ( other.tag.Equals("Tikrator") )
		{
		  // Half a point of damage to the hero, then the projectile resets.
		  StartCoroutine(((TikratorProperties)other.GetComponent(typeof(TikratorProperties))).AddDamage(0.5f));
		  MakeFXExplosion();
		}			
		
		if ( other.tag.Equals("Untagged") || other.tag.Equals("Ground") || other.tag.Equals("Wall"))
	     MakeFXExplosion();   
	}
	
	public virtual void ResetPosition()
	{
      if (renderer) renderer.enabled = false;
	  transform.position = start_pos;
      type_attack = 0;
	  if (renderer) renderer.enabled = true;
	}
}
