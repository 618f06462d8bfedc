/*
 * World-select button. It reads its world number from its own object name, and each frame enables
 * its PlaneButton when GameManager reports the world as unlocked. World 1 is always open.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("TKR_GAME/Scripts/Game Play/World")]

public class GameWorld : MonoBehaviour {
	
	private int worldIndex;

	private int world_lock;
	private int level_done;

	private GameManager GM;
	
	private PlaneButton button;

	public virtual void Awake() {
		string[] name = this.name.Split(char.Parse("_"));
		// A name like M3_... gives world 3; only the second character is read.
		worldIndex = int.Parse(name[0].Substring(1,1));
		button = this.gameObject.GetComponent(typeof(PlaneButton)) as PlaneButton;
	}

	public virtual void Start() {
		if(worldIndex.Equals(1))		world_lock = 1;
		else  {
			world_lock = 0;
			button.SetEnable(false);
		}
	}
	
	public virtual void Update() {
		if(!GM)
			GM = GameManager.GetInstance();
		if(!worldIndex.Equals(1))		world_lock = GM.GetWorldLock(worldIndex);
		else								world_lock = 1;
		
		if(world_lock.Equals(0))	button.SetEnable(false);
		else {
			button.SetEnable(true);
			button.SetIndex(0);
		}
	}

}
