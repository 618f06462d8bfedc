/*
 * Drives the language choice and the localized widgets across the menu screens. Start resolves the
 * game and screen managers, fetches each menu screen from the screen manager by its ScreenType
 * number, and looks up named child buttons and icons on those screens. Update then runs every
 * frame. It shows the version icon and payment button only while the game is not the full version,
 * and applies FR or EN presses through the game manager. It then reads the language back and sets
 * every cached widget to index 1 for French or 0 for English.
 */
using UnityEngine;
using System;

/// <summary>
/// Screen_ options.
/// </summary>

[Serializable]
[AddComponentMenu("RALNOLIA_GAME/Scripts/ScreenGame/Options")]
public class ScreenOptions : MonoBehaviour { 
	
	/// <summary>
	/// Language toggle buttons. These are children of this object, unlike the other widgets, which
	/// sit on other screens.
	/// </summary>
	private PlaneButton FR;	
	private PlaneButton EN;	
	
	//screen if the selector order
	private GameObject scr_story;
	private GameObject scr_start;
	private GameObject scr_credit;
	private GameObject scr_paiement;
	private GameObject scr_world_0;
	private GameObject scr_world_1;
	private GameObject scr_world_2;
	private GameObject scr_world_3;
	
	private PlaneButton play;
	private PlaneIcon title;
	private PlaneIcon version;
	
	private PlaneButton credit_b;
	private PlaneIcon credit_plane;	
	
	private PlaneButton paiement;
	private PlaneIcon paiement_icon;
	private PlaneButton buy;
	private PlaneButton restore;
	
	private PlaneIcon panneau;
	
	private PlaneIcon world_select;
	private PlaneIcon level_select_1;
	private PlaneIcon level_select_2;
	private PlaneIcon level_select_3;

	private GameManager GM;
	private ScreenManager SM;

	public virtual void Start (){
		if(!GM)
			GM = GameManager.GetInstance();
		if(!SM)
			SM = ScreenManager.GetInstance();
				
		FR = (PlaneButton)transform.FindChild("FR_button").gameObject.GetComponent(typeof(PlaneButton));
		EN = (PlaneButton)transform.FindChild("EN_button").gameObject.GetComponent(typeof(PlaneButton));
	
		//set default language
		if(GM)
			GM.SetFR(1);
		
		// Each screen is fetched by casting its ScreenType to int, so these lookups rely on the
		// enum's numbering matching the screen manager's indexes.
		scr_start = SM.GetScreen((int)ScreenType.START).gameObject;	
		scr_paiement = SM.GetScreen((int)ScreenType.PAYBACK).gameObject;	
		scr_story =  SM.GetScreen((int)ScreenType.STORY).gameObject;	
		scr_credit = SM.GetScreen((int)ScreenType.CREDIT).gameObject;
		
		scr_world_0 = SM.GetScreen((int)ScreenType.WORLD_0).gameObject;
		scr_world_1 = SM.GetScreen((int)ScreenType.WORLD_1).gameObject;
		scr_world_2 = SM.GetScreen((int)ScreenType.WORLD_2).gameObject;
		scr_world_3 = SM.GetScreen((int)ScreenType.WORLD_3).gameObject;
		
		// Every named child must exist under its screen. If a name is missing, FindChild returns
		// null and the chained .gameObject throws, which stops Start before the later fields are
		// set.
		play = (PlaneButton)scr_start.transform.FindChild("Play_button").gameObject.GetComponent(typeof(PlaneButton));
	    title = (PlaneIcon)scr_start.transform.FindChild("Titre_icon").gameObject.GetComponent(typeof(PlaneIcon));
		version = (PlaneIcon)scr_start.transform.FindChild("Version_icon").gameObject.GetComponent(typeof(PlaneIcon));	
		
		credit_b = (PlaneButton)scr_start.transform.FindChild("Credit_button").gameObject.GetComponent(typeof(PlaneButton));
		credit_plane = (PlaneIcon)scr_credit.transform.FindChild("Credits_plane").gameObject.GetComponent(typeof(PlaneIcon));
		
		panneau = (PlaneIcon)scr_story.transform.FindChild("Panneau_icon").gameObject.GetComponent(typeof(PlaneIcon));	
	
		paiement = (PlaneButton)scr_start.transform.FindChild("Payement_button").gameObject.GetComponent(typeof(PlaneButton));	
		
		paiement_icon = (PlaneIcon)scr_paiement.transform.FindChild("Paiement_icon").gameObject.GetComponent(typeof(PlaneIcon));	
		buy = (PlaneButton)scr_paiement.transform.FindChild("Buy_button").gameObject.GetComponent(typeof(PlaneButton));	
		restore = (PlaneButton)scr_paiement.transform.FindChild("Restore_button").gameObject.GetComponent(typeof(PlaneButton));	
		
		world_select = (PlaneIcon)scr_world_0.transform.FindChild("Titre_icon").gameObject.GetComponent(typeof(PlaneIcon));
		level_select_1 = (PlaneIcon)scr_world_1.transform.FindChild("Titre_icon").gameObject.GetComponent(typeof(PlaneIcon));
		level_select_2 = (PlaneIcon)scr_world_2.transform.FindChild("Titre_icon").gameObject.GetComponent(typeof(PlaneIcon));
		level_select_3 = (PlaneIcon)scr_world_3.transform.FindChild("Titre_icon").gameObject.GetComponent(typeof(PlaneIcon));	
	}
	
	public virtual void Update(){
		if(GM){
			if(GM.IsFullVersion())
			{
				version.gameObject.SetActive(false);
				paiement.gameObject.SetActive(false);
			}
			else
			{
				version.gameObject.SetActive(true);
				paiement.gameObject.SetActive(true);
			}
				
			// Presses are applied before IsFR is read, so the new language shows in the same
			// frame. If both buttons report pressed together, EN runs last and English wins.
			if(FR.IsPressed())
				GM.SetFR(1);
			if(EN.IsPressed())
				GM.SetFR(0);	
				
			// Index 1 is the French variant and 0 the English one for every widget, so a widget
			// added to these screens needs a line in both branches.
			if(GM.IsFR()){
				FR.SetIndex(1);
				EN.SetIndex(0);
				
				play.SetIndex(1);
				version.SetIndex(1);
		
				credit_b.SetIndex(1);
				credit_plane.SetIndex(1);
				title.SetIndex(1);
				panneau.SetIndex(1);
				paiement.SetIndex(1);
				paiement_icon.SetIndex(1);
				buy.SetIndex(1);
				restore.SetIndex(1);
				
				world_select.SetIndex(1);
				level_select_1.SetIndex(1);
				level_select_2.SetIndex(1);
				level_select_3.SetIndex(1);
			}else {
				FR.SetIndex(0);
				EN.SetIndex(1);
				play.SetIndex(0);
				version.SetIndex(0);
	
				credit_b.SetIndex(0);
				credit_plane.SetIndex(0);
				title.SetIndex(0);
				panneau.SetIndex(0);
				
				paiement_icon.SetIndex(0);
				buy.SetIndex(0);
				restore.SetIndex(0);
				
				paiement.SetIndex(0);
				
				world_select.SetIndex(0);
				level_select_1.SetIndex(0);
				level_select_2.SetIndex(0);
				level_select_3.SetIndex(0);
			}
		}
	}
	
	public virtual void Main (){}
}
