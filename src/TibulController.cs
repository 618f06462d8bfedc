/*
 * Moves this component's parent object between its start position and a given point with iTween,
 * and shows a tutorial screen while ready. Update re-reads ready and hologram every frame. The
 * screen's icon index follows the hologram value, and the two child panels are shown only for
 * START_LEVEL while ready, with the language chosen through GameManager.
 */
using UnityEngine;
using System.Collections;

[System.Serializable, AddComponentMenu("TKR_GAME/Controller/Tibul")]
public class TibulController : MonoBehaviour 
{
	public AudioClip sound_pop;
	public float speed_move = 1.5f;
	
	private GameObject tibule;
	
	private HologramType hologram;
	private GameObject tuto_screen;
	
	private Vector3 start_pos;
	private Vector3 current_pos;
	
	private Hashtable options;
	private bool ready = false;
	private bool pop = false;
	
	private GameManager GM; // for show tutoriel translate

	// ----- DEFAULT METHODS
	public virtual void Start()
	{
		tibule = transform.parent.gameObject;
		start_pos = tibule.transform.position;
		
		// Expects the parent's second child to be the tutorial screen, with at least two children
		// of its own.
		tuto_screen = tibule.transform.GetChild(1).gameObject;
		if(tuto_screen) // hide tutoriel
		{
			tuto_screen.transform.GetChild(0).gameObject.SetActive(false);
			tuto_screen.transform.GetChild(1).gameObject.SetActive(false);
		}
	}
	
	public virtual void Update () 
	{
		if(!GM) GM = GameManager.GetInstance(); // reinit!
		
		((PlaneIcon)tuto_screen.GetComponent(typeof(PlaneIcon))).SetIndex((int)hologram);
		if(ready)
		{
			if(hologram.Equals(HologramType.START_LEVEL))
			{
				tuto_screen.transform.GetChild(0).gameObject.SetActive(true);
				tuto_screen.transform.GetChild(1).gameObject.SetActive(true);
				
				GameObject tuto = tuto_screen.transform.GetChild(0).gameObject;
				
				// Index 1 is used when GameManager reports French, and index 0 otherwise,
				// including when no GameManager exists yet.
				if(GM && GM.IsFR() && tuto)
				((PlaneIcon)tuto.GetComponent(typeof(PlaneIcon))).SetIndex(1);
				else ((PlaneIcon)tuto.GetComponent(typeof(PlaneIcon))).SetIndex(0);
			}
		}
		else
		{
			tuto_screen.transform.GetChild(0).gameObject.SetActive(false);
			tuto_screen.transform.GetChild(1).gameObject.SetActive(false);
		}
	}
	// -----
	
	public virtual void ComeHere(Vector3 position)
	{
		current_pos = position;
		
		// The tween reaches position in speed_move seconds (1.5 by default); current_pos is kept
		// so StayHere can snap back to it.
		options = iTween.Hash("position", position, "time", speed_move, "easetype", "easeOutExpo");
		iTween.MoveTo(tibule, options);
		
		PlayAnimation("Tibule@Intro");
	}
	public virtual void StayHere()
	{
		tibule.transform.position = current_pos; // just do it...
	}
	
	public virtual IEnumerator GoBack()
	{
		options = iTween.Hash("position", start_pos, "time", speed_move, "easetype", "easeInSine");
		iTween.MoveTo(tibule, options);
		
		// ready is cleared one frame after the return tween starts, so the next Update hides the
		// panels while the helper is still moving.
		yield return new WaitForEndOfFrame();
		ready = false;
	}
	
	public virtual void PlayAnimation(string anim_name)
	{
		GetComponent<Animation>().CrossFade(anim_name);
	}
	
	public virtual void DoSound()
	{
		((AudioPlayer)gameObject.GetComponent(typeof(AudioPlayer))).PlayHere(sound_pop);
	}
	
	public virtual bool IsReady(){ return ready; }
	/// <summary>
	/// Only 1 means ready; any other integer clears it.
	/// </summary>
	public virtual void SetReady(int state){ ready = state == 1; }
	public virtual void SetHologram(HologramType type){ hologram = type; }
}
