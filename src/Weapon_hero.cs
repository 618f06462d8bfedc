using UnityEngine;

[AddComponentMenu ("TKR_GAME/Scripts/Items/Weapon Hero")]

[System.Serializable]
public class Weapon_hero : MonoBehaviour 
{
	public GameObject Smoke_impact;
	public GameObject Smoke_destroy;
	public float	 life_spend = 1.5f;
	private bool big_ball;
	private bool bounce_enabled;
	private float power;
	private Vector3 velocity = Vector3.zero;	
	private float height_diff;
	private float hit_position;
	private Vector3 start_size = Vector3.zero;
	private GameObject pouf;
	
	//Initialisation de la taille du joueur
	public virtual void Start () 
	{
		start_size = transform.localScale;
	}
	
	//Rotation & mouvement de l'actor dans la direction du joueur pendant le lancer.
	public virtual void FixedUpdate () 
	{	
	   
	  // Called every physics step, so the destroy timer is set again and again at life_spend.
	  DestroyObject(gameObject , life_spend);
	  
	  if ( big_ball )
	   {
		  // A big ball is three times its start size and gets a collider radius of 0.25.
		  transform.localScale = start_size * 3;
		  SphereCollider rayon = (SphereCollider)(gameObject.GetComponent(typeof(SphereCollider)));
		  if(rayon)
		    rayon.radius = 0.25f;
	   }
		transform.Rotate(new Vector3(7 , 0 , 0));		
		// Moves along local x by power; Fire stores power negated, and the 180 degree turn for
		// backward shots flips the direction.
		transform.Translate(new Vector3(power * Time.deltaTime , 0,0));
	}
	
	//Fonction qui gere le mouvement de l'actor a partir du joueur.
	public virtual void Fire (bool bigball , float power_move , bool is_forward) 
	{
	   big_ball = bigball;
	
	   if ( is_forward )
	    transform.Rotate(0,0,0);
	   else
	    transform.Rotate(0,180,0);	
		
	   power = -power_move;
	}
	
	//Fonction qui cree un FX d'impact sur l'actor (dans le cas d'un conctact avec qqchose)
	public virtual void MakeFXExplosion ()
	{
	  // A big ball's effect gets a fixed 250 by 250 scale instead of the prefab's.
	  pouf = (GameObject)Instantiate(Smoke_impact , collider.transform.position , Quaternion.identity);
	  if (big_ball)
	   pouf.transform.localScale = new Vector3(250,250,1);
	  DestroyObject(gameObject);
	  DestroyObject(pouf , 0.5f);
	}
	
	//Action lors d'un contact entre l'actor, le decor et les ennemis
	public virtual void OnTriggerEnter (Collider other) 
	{
		// A breakable block is broken, then the projectile explodes once.
		if ( other.tag.Equals("BlocDestroyable") && ((ItemAction)other.GetComponent(typeof(ItemAction))).movement.Equals(MovementType.DESTROYABLE))
		{
		  ((ItemAction)other.GetComponent(typeof(ItemAction))).DoDestroy();			
		  MakeFXExplosion();
		}
		
		// Any "Bloc" tag except "BlocInstruction" stops the shot.
		else if ( other.tag.StartsWith("Bloc") && !other.tag.Equals("BlocInstruction"))
	     MakeFXExplosion();    		

        if ( other.tag.Equals("Spider") || other.tag.Equals("Hedgehog") || other.tag.Equals("Bird"))
		{
		  EnemyProperties enemy_props = (EnemyProperties)(other.GetComponent(typeof(EnemyProperties)));
			// Untouchable enemies let the shot pass; otherwise a big ball does 3 damage and a
			// normal shot 1.
			if (!enemy_props.IsUnTouchable())
          {
		    if ( big_ball )
		     enemy_props.AddDamage(3);
		     else
		     enemy_props.AddDamage(1);

		    MakeFXExplosion();
		  }
		}
		
	   // Items, other weapons and the hero are made non-colliding so the shot passes through them.
	   if ( other.tag.StartsWith("Item") || other.tag.StartsWith("Weapon") )
	     if ( !other.collider.Equals(collider) )
	     Physics.IgnoreCollision(other.collider , collider);
	    
		if ( other.tag.Equals("Tikrator") && !other.collider.Equals(collider) ) 
	     Physics.IgnoreCollision(other.collider , collider);   
	   
		if ( other.tag.Equals("Untagged") || other.tag.Equals("Ground") || other.tag.Equals("Wall") )
	     MakeFXExplosion();
	}
}
