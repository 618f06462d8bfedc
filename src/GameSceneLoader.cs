/*
 * On its first Update, loads the scene that ScreenManager names as current, additively and with
 * high background priority. It destroys its own object two seconds after a level-load callback
 * reports the current level.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("TKR_GAME/Scripts/Game Play/GameSceneLoader")]

public class GameSceneLoader : MonoBehaviour {
	
	private string load_scene;
	
	private bool load;
	private ScreenManager SM;

	public GameSceneLoader () {
	}
	
	public virtual void Start () {
		SM = ScreenManager.GetInstance();
	}
	
	public virtual void Update () {
		if(SM)		load_scene = SM.GetCurrentScene();
		if(!load) {
			Application.backgroundLoadingPriority = ThreadPriority.High;
			Application.LoadLevelAdditive(load_scene);
			load = true;
		}
	}
	
	public virtual void OnLevelWasLoaded(int level){
		if (level == Application.loadedLevel)
	   		Object.DestroyObject (this.gameObject,2);
	}
}
