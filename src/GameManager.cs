/*
 * Singleton that lasts across scenes. It holds app-wide settings and reads and writes all level
 * and world progress in PlayerPrefs, under keys built from world and level numbers (W_w_lock,
 * W_w_level_done, W_w_L_l_lock, W_w_L_l_coins, W_w_L_l_star_s). Awake registers the first
 * instance, destroys later duplicates and keeps the instance across scene loads; other scripts
 * reach it through GetInstance. It also pauses the current challenge or stops time when focus is
 * lost, handles quitting through QuitApplication, and applies the sound toggle to AudioListener
 * every frame.
 */
using UnityEngine;
using System;

[System.Serializable]
[AddComponentMenu("TKR_GAME/Scripts/Game Play/GameManager")]

public class GameManager : MonoBehaviour {
	
	//static variables are shared by all instances
	[System.NonSerialized]
	private static GameManager Instance;
	private int ID;
	private int coins;
	
	
	private bool sound_enable = true;
	private FullGameUnlocker FGU;
	
	//FULL
	private bool full_version;
	private bool FR;
	
	private float lastClean = 0.0f;
	
	public GameManager () {
		sound_enable = true;
	}
	
	public virtual void Awake () {
		if(FGU == null )
			FGU = (FullGameUnlocker)FindObjectOfType(typeof(FullGameUnlocker));
		
		// The first Awake sets Instance. Any later GameManager destroys its own GameObject at
		// once.
		if(Instance == null)			Instance = (GameManager)FindObjectOfType(typeof(GameManager));
		else if(Instance != this)		DestroyImmediate(gameObject,true);
		
		ID = Instance.GetInstanceID();
		DontDestroyOnLoad(Instance);

		Application.runInBackground = true;
		
		// Allocates 1024 blocks of 1024 bytes (1 MiB in all) and then drops the reference to them.
		object[] p_array = new object[1024];
		for(int ts = 0 ; ts < 1024 ; ts++) {
			p_array[ts] = new byte[1024];
		}
		p_array = null;
	}

	public virtual void OnApplicationQuit () {
		// Cancels every other quit request; leaving goes through QuitApplication, which saves
		// preferences first and clears Instance so its own quit goes through.
		if(Instance != null) Application.CancelQuit ();
	}
	
	public virtual void QuitApplication() {
		Application.runInBackground = false;
		PlayerPrefs.Save();
		FGU.ClearTransactions();
		Instance = null;
		Application.Quit();
	}
	
	public virtual void OnApplicationFocus ( bool focusStatus ) {
		GameChallenge game_challenge = (GameChallenge)FindObjectOfType(typeof(GameChallenge));
		if(focusStatus) {
			// On regaining focus, time resumes only in scenes without a GameChallenge. A challenge
			// level stays on its pause screen until PauseLevel is called again.
			if(!game_challenge)
				Time.timeScale = 1;
		} else {
			if(game_challenge)
				game_challenge.PauseLevel();
			else
				Time.timeScale = 0;
		}
	}
	
	public static GameManager GetInstance() {
		return Instance;
	}
	
	public virtual FullGameUnlocker GetFGU() {
		return FGU;
	}
	
	public virtual void Update () {
		Screen.autorotateToLandscapeLeft = true;

		if(sound_enable)		AudioListener.pause = false;
		else					AudioListener.pause = true;
		// lastClean starts at 0, so the first frame runs a collection. After that, the next
		// collection waits 60000 seconds of game time.
		if(lastClean < Time.time) {
			this.CleanRam();
			lastClean = Time.time + 60000;
		}
	}
	
	public virtual void SetSound() {
		sound_enable = !sound_enable;
	}
	public virtual bool IsSoundEnable() {
		return sound_enable;
	}
	public virtual bool IsFR() {
		return FR;
	}
	public virtual void SetFR(int state) {
		// Any value other than 1 clears FR.
		FR = state == 1;
	}
	
	public virtual bool IsFullVersion() {
		// The full-version flag is read again from PlayerPrefs on every call. A missing key counts
		// as not full.
		if(PlayerPrefs.HasKey("TKR_FULL_GAME"))		full_version = (PlayerPrefs.GetInt("TKR_FULL_GAME") == 1);
		else 										full_version = false;
		return full_version;
	}
	
	public virtual int GetTikratorHearts() {
		if(PlayerPrefs.HasKey("TKR_HEARTS"))	return PlayerPrefs.GetInt("TKR_HEARTS");
		return 0;
	}
	
	public virtual void SetTikratorHealth(int index) {
		PlayerPrefs.SetInt("TKR_HEARTS",index);
	}
	
	public virtual int GetWorldLock( int world_index) {		
		if(PlayerPrefs.HasKey("W_"+world_index+"_lock")) return PlayerPrefs.GetInt("W_"+world_index+"_lock");
		else return 0;
	}
	
	public virtual int GetWorldLevelDone(int world_index) {
		// There is no HasKey check here; PlayerPrefs.GetInt returns 0 for a missing key.
		return PlayerPrefs.GetInt("W_"+world_index+"_level_done");
	}
	
	public virtual int GetLevelLock( int world_index, int level_index) {		
		if(PlayerPrefs.HasKey("W_"+world_index+"_L_"+level_index+"_lock")) return PlayerPrefs.GetInt("W_"+world_index+"_L_"+level_index+"_lock");
		else return 0;
	}

	/// <summary>
	/// For example, UnlockLevel(1, 3) sets W_1_L_3_lock to 1.
	/// </summary>
	public virtual void UnlockLevel(int world_index, int level_index) {		
		PlayerPrefs.SetInt ("W_"+world_index+"_L_"+level_index+"_lock", 1);
	}	

	public virtual int GetLevelCoins(int world_index, int level_index) {
		return PlayerPrefs.GetInt("W_"+world_index+"_L_"+level_index+"_coins");
	}
	
	public virtual void AddCoins(int world_index, int level_index, int coins_count) {
		// Replaces any earlier value instead of adding to it.
		PlayerPrefs.SetInt ("W_"+world_index+"_L_"+level_index+"_coins" , coins_count);
	}
	
	public virtual int GetLevelStar(int world_index, int level_index, int star_index) {
		if(PlayerPrefs.HasKey("W_"+world_index+"_L_"+level_index+"_star_"+star_index))
			return PlayerPrefs.GetInt("W_"+world_index+"_L_"+level_index+"_star_"+star_index);
		return 0;
	}
	
	public virtual void AddStars(int world_index, int level_index, int stars_index) {
		PlayerPrefs.SetInt ("W_"+world_index+"_L_"+level_index+"_star_"+stars_index, 1);
	}
	
	public virtual void EndLevel(int world_index, int level_index) {
		// Finishing level 5 opens the next world; other levels increment the world's done counter.
		if(level_index == 5) PlayerPrefs.SetInt ("W_"+(world_index+1)+"_lock", 1);
		else PlayerPrefs.SetInt ("W_"+world_index+"_level_done",PlayerPrefs.GetInt("W_"+world_index+"_level_done")+1);
	}
	
	private void CleanRam() {
		System.GC.Collect();
		print("Mono used size "+Profiler.GetMonoUsedSize()+" Bytes");
	}

}
