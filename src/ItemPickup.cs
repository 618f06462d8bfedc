/*
 * Applies a pickup's effect when the player touches it: the type field picks which
 * TikratorProperties call to make, and a taken item is hidden, replaced by an effect and a sound,
 * then destroyed.
 */
using UnityEngine;


[AddComponentMenu ("TKR_GAME/Scripts/Items/PickUp")]

[System.Serializable]
public class ItemPickup : MonoBehaviour 
{
	public ItemsType type = ItemsType.NONE;
	public Transform FX;
	public AudioClip sound_item_pickup;
	private float	sound_rate;
	private float	sound_delay;
	private bool	pouf = false;
	private GameObject	hudGameObject;
	private	bool	extra_life_enabled;
	private TikratorProperties tikra_props;
	
	public virtual void Start () 
	{
	}
	
	//Action si l'objet entre en contact avec Tikrator
	public virtual void OnTriggerEnter (Collider other) 
	{
		if(other.tag.Equals("Tikrator"))
		{
		   tikra_props = other.gameObject.GetComponent(typeof(TikratorProperties)) as TikratorProperties;
		   
		   switch (type)
		   {
			  case ItemsType.NONE: 
				
			  // A NONE item is not taken; it only stops colliding with the player.
			  Physics.IgnoreCollision(collider , other);
			  break;
			  
			  case ItemsType.KEY:
			  tikra_props.AddKeys();
			  pouf = true;
			  break;
			  
			  case ItemsType.COINS:
			  tikra_props.AddCoins();
			  pouf = true;
			  break;
			  
			  case ItemsType.HEART: 
			  // A heart is left in place when the player cannot take more health.
			  if ( tikra_props.CanTakeHealth() )
			  {
			    tikra_props.AddHealth();
			    pouf = true;
			  }
			  else
			   pouf = false;
			  break;
			  
			  case ItemsType.BIG_BALL:
			    tikra_props.AddFireBall();
			    pouf = true;
			  break;
			  
			  case ItemsType.RAFALE_BALL:
			    tikra_props.SpeedUpFire();
			    pouf = true;
			  break;
			  
			  case ItemsType.EXTRA_HEART:
			    tikra_props.AddHeart();
			    pouf = true;
			  break;
		   }
		   
		   // The effect spawns at the item's pose, and the sound plays through the AudioPlayer on
		   // the player's object, not on this item.
		   if ( pouf )
		    {			   
		      //Destruction de l'item et creation de l'animation "pouf"
		      renderer.enabled = false;
		      Instantiate(FX, transform.position , transform.rotation);
		      ((AudioPlayer)other.gameObject.GetComponent(typeof(AudioPlayer))).PlayHere(sound_item_pickup);
		      DestroyObject(gameObject);
			  pouf = false;
		    }
		   
		}
	}
}
