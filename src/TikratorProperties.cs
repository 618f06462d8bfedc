/*
 * Holds the player character's state: lives, hearts, current health, coins, key, fire upgrades and
 * checkpoint. Start takes the heart count from GameManager, sets health to hearts plus one, limits
 * some animations to body parts and hangs a hidden weapon on the left hand. Enemies touching the
 * trigger call AddDamage, which grants 1.5 s of invulnerability after each hit; once health is at
 * or below 0.5, the next hit runs RemoveLive instead, which spends a life and refills health or
 * ends the game when no lives are left. Update keeps the character on the start point's depth and
 * reapplies the upgrades.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
[AddComponentMenu("TKR_GAME/Properties/Trikrator")]
[System.Serializable]
public class TikratorProperties : MonoBehaviour
{
  #region  Variables statiques 

      public int lives = 3;
      public GameObject start_point;
      
      private int heart_number;
      /// <summary>
      /// Ranges up to heart_number + 1; AddDamage lowers it and AddHealth raises it in steps of 0.5
      /// or 1.
      /// </summary>
      private float current_health;

      public bool keys = false;
      private int coins = 0;

      public bool hasSpeedFire = false;
      public bool hasBigFire = false;
      
      public GameObject canon_ball;
      private GameObject weapon;

      public AudioClip[] sound_list;

      private TikratorControllerFinal tikra_ctrls;
      private CharacterController controller;

      private GameObject save_point;

      /// <summary>
      /// False while RemoveLive runs; read through IsReady.
      /// </summary>
      private bool ready = true;

      private bool untouchable = false;
      
      private GameManager GM;

      

      private GameObject main_cam;
      


      GameObject tkr_body;
#endregion

  public virtual void Start () 
  {
    tikra_ctrls = (TikratorControllerFinal) GetComponent(typeof(TikratorControllerFinal));
    controller = (CharacterController) GetComponent(typeof(CharacterController));

    // first start position
    if(!start_point.Equals(null))
      this.transform.position = start_point.transform.position;
    
    // set heart number
    if(GM == null) // get instance
      GM = GameManager.GetInstance();

    if(GM) // instance good
    {
      heart_number = GM.GetTikratorHearts();
      // A stored count of 0 also falls back to 2, so health starts at 3.
      if(heart_number == 0) heart_number = 2; // if hearts = 0 

    }else // if instance null
    {
      heart_number = 2;
    }
      
    current_health = heart_number + 1;

    main_cam = GameObject.FindWithTag("Game_camera");

    tkr_body = transform.FindChild("GlobalMove01").gameObject;

  #region Animation System

    // Animations mixes
    
      Transform neck = this.transform.FindChild("GlobalMove01/Joints01/bn_hip01/bn_neck01");

      // Mixing transforms limit these clips to the neck and thigh bones and their children, so
      // they can play over other animations on the rest of the body.
      animation["TKR@Fire"].AddMixingTransform(neck); // Fire Body
      animation["TKR@Run"].AddMixingTransform(neck);

      animation["TKR@Jump"].AddMixingTransform(neck);

      Transform ltigh = this.transform.FindChild("GlobalMove01/Joints01/bn_hip01/bn_l_thigh01");
      animation["TKR@Run"].AddMixingTransform(ltigh);

      animation["TKR@Jump"].AddMixingTransform(ltigh);

      Transform rtigh = this.transform.FindChild("GlobalMove01/Joints01/bn_hip01/bn_r_thigh01");
      animation["TKR@Run"].AddMixingTransform(rtigh);

      animation["TKR@Jump"].AddMixingTransform(rtigh);

    // set speed
      animation["TKR@Dead"].speed = 2f; // dead
      animation["TKR@Grimper"].speed = 2f; // climbing

      animation["TKR@Jump"].speed = 0.5f; // jump
      animation["TKR@Fire"].speed = 1.25f;
      
    // end animation

      Transform ball_pos = transform.FindChild("GlobalMove01/Joints01/bn_hip01/bn_neck01/bn_l_arm01/bn_l_elbow01/bn_l_wrist01/bn_l_hand01/bn_l_mid_a01");

      if(canon_ball)
      {
        // Parented to the hand bone so it follows the arm, and kept hidden until Update sees
        // hasBigFire.
        weapon = Instantiate(canon_ball,ball_pos.position,Quaternion.AngleAxis(300f,Vector3.forward)) as GameObject;
        
        weapon.transform.parent = ball_pos;
        weapon.SetActive(false);
    }
  }
  

  #endregion

  public virtual void Update () 
  {
    
    Vector3 pos = transform.position;
    // Locks z to the start point's depth every frame, keeping movement on one plane.
    pos.z = start_point.transform.position.z;
    transform.position = pos;
    
    // Weapon System
    if(hasBigFire) weapon.SetActive(true);
    // Reapplied every frame while the flag is set, so other changes to fire_rate do not last.
    if(hasSpeedFire) tikra_ctrls.fire.fire_rate = 0.4f;

    
  }

  public virtual void PlayAnimation(string anim_name) 
  {
    // Putting the clip on layer 2 gives it priority over clips on lower layers during the
    // cross-fade.
    animation[anim_name].layer = 2;
    animation.CrossFade(anim_name);
  }
  
  // add coin
  public virtual void AddCoins () 
  {
    coins += 1;
  }
  
  // get number of coin
  public virtual int GetCoins () 
  {
    return coins;
  }

  public virtual void AddKeys () 
  {
    keys = true;
  }

  public virtual bool HasKey ()
  {
    return keys;
  }

  public virtual void AddHeart () 
  {
    // Grows only while hearts are 5 or fewer, so the count stops at 6; each gain refills health to
    // hearts + 1 and stores the count in GameManager.
    if(heart_number <= 5)
    {
      heart_number += 1;
      current_health = heart_number + 1;

      if(GM) GM.SetTikratorHealth(heart_number);
    } 
  }

  public virtual int GetHearts () 
  {
    return this.heart_number;
  }
  

  public virtual System.Collections.IEnumerator AddDamage (float damage_value) 
  {
    
    // Health must exceed 0.5 to take damage; at 0.5 or below, the next hit starts RemoveLive, so a
    // hit that drops health from 1 to 0 does not itself cost a life.
    if(current_health > 0.5f) // if not dead
    {
      if(!untouchable) // if not hit
      {
        current_health -= damage_value;
        ((AudioPlayer) GetComponent(typeof(AudioPlayer))).PlayHere(sound_list[1]);
        
        // Animation
        iTween.PunchScale(tkr_body, new Vector3(0.85f,0.85f,0.85f), 1.2f);
        
        // untouchable for 1.5 sec
        untouchable = true;
        // Hits during this window change nothing, because untouchable is checked before
        // subtracting.
        yield return new WaitForSeconds(1.5f);
        untouchable = false;
      }
        

    }else // if dead
    {
      StartCoroutine(RemoveLive());
    }
  }
  
  public virtual void AddHealth()
  {
    // Adds 0.5 when half a point is missing, else 1; with 2 hearts, health 2.5 becomes 3 and
    // health 1 becomes 2.
    if((((this.heart_number + 1) - this.current_health) <= 0.5f)) 
      this.current_health += 0.5f;
    else
      this.current_health += 1;
  }

  public virtual bool CanTakeHealth() 
  {
    return this.current_health < (this.heart_number + 1);
  }

  public virtual float GetHealth () 
  {
    return this.current_health;
  }

  public virtual System.Collections.IEnumerator RemoveLive () 
  {
    ready = false;
    
    // With no lives left, the else branch plays sound_list[6] and calls GameOver, and ready stays
    // false.
    if(lives > 0)
    {
      ((AudioPlayer) GetComponent(typeof(AudioPlayer))).PlayHere(sound_list[2]);

      // On the ground the death clip plays in place; in the air the character respawns at once.
      if(controller.isGrounded)
        animation.Play("TKR@Dead",PlayMode.StopAll);
      else
        ReSpawn();
      
      
      lives--;
    
      // Refills to full health for the new life, e.g. 3 with 2 hearts.
      current_health = heart_number + 1; 

      yield return new WaitForSeconds(0.5f);
    
      ready = true;

    }else
    {
      ((AudioPlayer) GetComponent(typeof(AudioPlayer))).PlayHere(sound_list[6]);
      ((GameChallenge) FindObjectOfType(typeof(GameChallenge))).GameOver();
    }
    
  }

  public virtual void ReSpawn () 
  {
    // A checkpoint set through CheckPoint takes priority over start_point.
    if(save_point)
      this.transform.position = save_point.transform.position;
    else
      this.transform.position = start_point.transform.position;
  }

  public virtual bool IsReady () 
  {
    return this.ready;
  }

  public virtual void AddFireBall () 
  {
    hasBigFire = true;
  }

  public virtual bool IsBigBall () 
  {
    return hasBigFire;
  }

  public virtual bool IsSpeedBall () 
  {
    return hasSpeedFire;
  }

  public virtual void SpeedUpFire () 
  {
    tikra_ctrls.fire.fire_rate = 0.4f;
    hasSpeedFire = true;
  }

  public virtual void CheckPoint (GameObject point) 
  {
    save_point = point;
  }

  public virtual Vector3 Get_Start_Point () 
  {
    return start_point.transform.position;
  }

  public virtual void OnTriggerEnter(Collider other) 
  {
    // Spider, Hedgehog and Bird tags are handled alike: the enemy's EnemyProperties supplies the
    // damage unless it reports itself untouchable, and other tags are ignored.
    if(other.tag.Equals("Spider"))
    {
      EnemyProperties ed = (EnemyProperties) other.gameObject.GetComponent(typeof(EnemyProperties));
      if(!ed.IsUnTouchable())
        StartCoroutine(AddDamage(ed.damage));
    }
    else if(other.tag.Equals("Hedgehog"))
    {
      EnemyProperties hed = (EnemyProperties) other.gameObject.GetComponent(typeof(EnemyProperties));
      if(!hed.IsUnTouchable())
        StartCoroutine(AddDamage(hed.damage));
    }
    else if(other.tag.Equals("Bird"))
    {
      EnemyProperties bed = (EnemyProperties) other.gameObject.GetComponent(typeof(EnemyProperties));
      if(!bed.IsUnTouchable()) StartCoroutine(AddDamage(bed.damage));
    }
  }
}
