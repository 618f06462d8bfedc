/*
 * Forwards purchase actions from the payment screen's buttons to the object returned by
 * GM.GetFGU(). Buy calls GetPayement and Restore calls RestorePayement, checked each frame once
 * the game manager is found.
 */
using UnityEngine;
using System;

/// <summary>
/// Screen_ paiement.
/// </summary>

[Serializable]
[AddComponentMenu("RALNOLIA_GAME/Scripts/ScreenGame/Paiement")]
public class ScreenPaiement : MonoBehaviour { 

	private PlaneButton buy;	
	private PlaneButton restore;	
	private PlaneIcon resume;	
	
	private GameManager GM;
	
	public virtual void Start (){
		if(!GM)
			GM = GameManager.GetInstance();
			
		buy = (PlaneButton)transform.FindChild("Buy_button").gameObject.GetComponent(typeof(PlaneButton));
		restore = (PlaneButton)transform.FindChild("Restore_button").gameObject.GetComponent(typeof(PlaneButton));
		resume = (PlaneIcon)transform.FindChild("Paiement_icon").gameObject.GetComponent(typeof(PlaneIcon));
	}
	
	public virtual void Update(){
		if(GM){
			// The two checks are independent, so two presses in one frame start both calls, buy
			// first.
			if(buy.IsPressed())
				GM.GetFGU().GetPayement();
			
			if(restore.IsPressed())
				GM.GetFGU().RestorePayement();	
		}
	}
	
	public virtual void Main (){}
}
