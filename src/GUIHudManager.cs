/*
 * Each frame, reads health, lives and coins from the TikratorProperties component on the object
 * named Tikrator. It pushes them into the GUILifeBar and GUICounter components on the assigned HUD
 * textures. The coin total is split into three decimal digits, one per counter.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("TKR_GAME/Scripts/GUI/Manager")]
public class GUIHudManager : MonoBehaviour 
{
	public GUITexture lives; 
	public GUITexture health_bar; 
	public GUITexture coin_digit_1; 
	public GUITexture coin_digit_2; 
	public GUITexture coin_digit_3;
	private TikratorProperties tikra_props; 


	public void Start()
	{
		// Update relies on this lookup finding the Tikrator object and its component.
		tikra_props = (GameObject.Find ("Tikrator").GetComponent(typeof(TikratorProperties)) as TikratorProperties);
	}


	public void Update()
	{
		// HUD slots left unassigned are skipped, so any subset of them can be wired.
		if (health_bar)
			((GUILifeBar)health_bar.GetComponent(typeof(GUILifeBar))).SetIndex( tikra_props.GetHealth() );
		if (lives)
			((GUICounter)lives.GetComponent(typeof(GUICounter))).SetIndex( tikra_props.lives );
		if (coin_digit_1)
			ChangeCount (coin_digit_1, tikra_props.GetCoins(), "coin_digit_1") ;
		if (coin_digit_2)
			ChangeCount (coin_digit_2, tikra_props.GetCoins(), "coin_digit_2") ;
		if (coin_digit_3)
			ChangeCount (coin_digit_3, tikra_props.GetCoins(), "coin_digit_3") ;
	}


	public void ChangeCount (GUITexture counter, int index_value, string digit)
	{
		int first_digit, second_digit, third_digit; 

		// Example: 347 gives 7, then (340/10)%10 = 4, then (340/100)%10 = 3; totals above 999 lose
		// their higher digits.
		first_digit = index_value % 10; 
		second_digit = ((index_value - first_digit)/ 10) % 10; 
		third_digit = ((index_value - first_digit)/ 100) % 10; 

		// The digit string decides which of the three computed digits this counter receives.
		if (digit == "coin_digit_1")
			((GUICounter)counter.GetComponent(typeof(GUICounter))).SetIndex( first_digit );
		if (digit == "coin_digit_2")
			((GUICounter)counter.GetComponent(typeof(GUICounter))).SetIndex( second_digit );
		if (digit == "coin_digit_3")
			((GUICounter)counter.GetComponent(typeof(GUICounter))).SetIndex( third_digit );
	}

}
