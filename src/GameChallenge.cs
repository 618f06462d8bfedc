/*
 * Tracks a level's three star challenges (collect every coin, kill every enemy, finish within the
 * time) and switches the in-level screens through CameraGameScreen indices (0 end, 1 dead, 2
 * pause). Start reads the world and level numbers from the scene name, counts the coins and
 * enemies present at load, and starts the end screen's timer at time_challenge. Update copies the
 * player's coin count each frame. ShowEndScreen lights the earned star icons, sends Tibule to its
 * spot and calls CloseLevel, which saves coins, stars and unlocks through GameManager.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("TKR_GAME/Scripts/Game Play/Challenge")]

public class GameChallenge : MonoBehaviour {
	
	private int world_index;
	private int level_index;
	
	private int enemis_dead = 0;
	private int enemis_count;
	
	private int coins = 0;
	private int coins_take;
	
	public float time_challenge = 180; //Time in seconds

	private PlaneTimer timer;
	private GameObject scr_pause;
	private GameObject scr_end;
	
	private GameManager GS;
	private ScreenManager SM;
	private CameraGameScreen CGS;
	private TikratorProperties tikra_props;
	
	private TibulController tibule_ctrl;
	private GameObject controls;
	
	private bool paused;
	
	public virtual void Start () {
		if(!GS)		GS = GameManager.GetInstance();
		if(!SM)		SM = ScreenManager.GetInstance();
		if(!CGS)	CGS = (CameraGameScreen)FindObjectOfType(typeof(CameraGameScreen));
		
		tikra_props = FindObjectOfType(typeof(TikratorProperties)) as TikratorProperties;
		tibule_ctrl = FindObjectOfType(typeof(TibulController)) as TibulController;
		
		string[] scene_name;
		if(SM) scene_name = SM.GetCurrentScene().Split(char.Parse("_"));
		else scene_name = Application.loadedLevelName.Split(char.Parse("_"));
		// Scene names are split on underscores. For TK_M1_Lvl2, character 1 of part 1 gives world
		// 1 and character 3 of part 2 gives level 2. Only one digit is read for each.
		world_index = int.Parse (scene_name[1].Substring(1, 1));
		level_index = int.Parse (scene_name[2].Substring(3, 1));
		
		// The Controls object is a child of the main camera. It is hidden while paused and on the
		// end screen.
		if(!controls)	controls = Camera.main.transform.FindChild("Controls").gameObject;
		
		//COINS COUNT
		foreach(ItemPickup pickup in FindObjectsOfType(typeof(ItemPickup))) 
			if (pickup.type.Equals(ItemsType.COINS))
				coins++;
		//ENEMIS COUNT
		enemis_count = FindObjectsOfType(typeof(EnemyManager)).Length;

		//DISPLAY END SCREEN
		scr_end = ((CameraGameScreen)FindObjectOfType(typeof(CameraGameScreen))).GetScreen(0);
		
		timer = (PlaneTimer)scr_end.transform.FindChild("Timer").GetComponent(typeof(PlaneTimer));
		timer.SetCurrentTime (time_challenge);
		
		//DISPLAY PAUSE SCREEN
		scr_pause = ((CameraGameScreen)FindObjectOfType(typeof(CameraGameScreen))).GetScreen(2);
	}
	
	public virtual void Update () {
		coins_take = tikra_props.GetCoins();
		
		GameObject me_bt = scr_end.transform.FindChild("Continu_button").gameObject;
		// The button is looked up by name every frame. The switch to index 3 needs both a NONE
		// button type and a pressed state.
		if(me_bt && ((PlaneButton)me_bt.GetComponent(typeof(PlaneButton))).type.Equals(PlaneButtonType.NONE) && ((PlaneButton)me_bt.GetComponent(typeof(PlaneButton))).IsPressed()) {
			CGS.SetIndex(3);
		}
	}
	
	public virtual void RestartLevel () {
		Application.LoadLevel(Application.loadedLevelName);
	}
	
	public virtual void PauseLevel () {
		// The CGS pause coroutine starts on both paths. The paused flag alone decides whether the
		// controls and the pause screen are shown or hidden.
		StartCoroutine ( CGS.DoPaused());
		if(paused) {
			controls.gameObject.SetActive(true);
			
			CGS.SetIndex(-1); // Hide pause
			paused = false;
		} else {
			controls.gameObject.SetActive(false);
			CGS.SetIndex(2); //Show pause
			paused = true;
		}
	}
	
	public virtual void GameOver() {
		CGS.SetIndex(1); //SHOW dead
	}
	
	public virtual void ShowEndScreen() {
		GameObject go = null;
		// Each star icon is set to index 1 only if its challenge holds right now. CloseLevel then
		// checks the same conditions again when saving.
		if(CoinsChallenge()) {
			go = scr_end.transform.FindChild("Stars_1_icon").gameObject;
			((PlaneIcon)go.GetComponent(typeof(PlaneIcon))).SetIndex(1);
		}
		if(EnemisChallenge()) {
			go = scr_end.transform.FindChild("Stars_2_icon").gameObject;
			((PlaneIcon)go.GetComponent(typeof(PlaneIcon))).SetIndex(1);
		}
		if(TimeChallenge()) {
			go = scr_end.transform.FindChild("Stars_3_icon").gameObject;
			((PlaneIcon)go.GetComponent(typeof(PlaneIcon))).SetIndex(1);
		}
		
		controls.gameObject.SetActive(false);
		CGS.SetIndex(0); //SHOW END
		
		//Send Tibule to go to end screen
		Vector3 pos = scr_end.transform.FindChild("Tibule_point").position;
		tibule_ctrl.ComeHere(pos);
		CloseLevel();
	}
	
	public virtual void CloseLevel() {//CALLED AT END OF THE SCENE
		if(GS) {
			// The stored coin value is replaced by this run's count. Stars are only ever set to 1
			// here, never cleared.
			GS.AddCoins(world_index,level_index, coins_take);
			if(CoinsChallenge())	GS.AddStars(world_index,level_index, 0);
			if(EnemisChallenge())	GS.AddStars(world_index,level_index, 1);
			if(TimeChallenge())	GS.AddStars(world_index,level_index, 2);
			
			// The next level in the same world is unlocked on every finish, before EndLevel
			// updates the world's progress.
			GS.UnlockLevel(world_index,level_index+1);
			GS.EndLevel (world_index, level_index);
		}
	}
	
	public virtual void AddDeadEnemis() {
		// The count stops at the enemy total, so an enemy counted twice keeps the enemy star.
		if (enemis_dead < enemis_count) //Only times to hit's used it.
			enemis_dead++;
	}
	
	public virtual int GetDeadEnemis()		{return enemis_dead;}
	
	/// <summary>
	/// Compares the coins counted at Start with the coins the player holds; equal means every coin
	/// was taken.
	/// </summary>
	private bool CoinsChallenge() 	{return coins.Equals(coins_take);}
	
	private bool EnemisChallenge() 	{
		bool compare = enemis_dead.Equals(enemis_count)  ;
		// In a level with no enemies, 0 equals 0, but the enemy star is still withheld.
		if(compare) {
			compare = enemis_count > 0;
		}
		return compare;
	}
	
	private bool TimeChallenge() 	{
		// Passes when the timer's current time is at least time_challenge. With 180, a reading of
		// 180 passes and 179 fails.
		return !(time_challenge > timer.GetCurrentTime())
		;}

}
