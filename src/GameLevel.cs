/*
 * Level-select button. It gets its world and level numbers from its own name and its parent's
 * name, and points its PlaneButton at the matching scene. Every frame it refreshes its lock state
 * and star icons from the progress GameManager has saved. Level 1 is always open; other levels
 * stay disabled while their lock key is 0.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("TKR_GAME/Scripts/Game Play/Level")]

public class GameLevel : MonoBehaviour {
	
	private int worldIndex;
	private int levelIndex;
	
	public PlaneIcon[] stars_icon;
	private PlaneButton button;
	
	private int level_lock;

	private int coins;
	private int star_0;
	private int star_1;
	private int star_2;

	private GameManager GM;
	
	public virtual void Awake(){
		string[] gameObject_name = transform.parent.gameObject.name.Split(char.Parse("_"));
		// A parent named M2_... and an object named Lvl3_... give world 2 and level 3, so the
		// target scene is TK_M2_Lvl3. Only one digit is read for each.
		worldIndex = int.Parse(gameObject_name[0].Substring(1,1));
		string[] name = this.name.Split(char.Parse("_"));
		levelIndex = int.Parse (name[0].Substring(3,1));
		button = this.gameObject.GetComponent(typeof(PlaneButton)) as PlaneButton;
		button.SetTargetScene("TK_M"+worldIndex+"_Lvl"+levelIndex);
		if(levelIndex.Equals(1)) 
			level_lock = 1;
		else {
			level_lock = 0;
			button.SetEnable(false);
		}
	}
	
	public virtual void Update (){
		if(!GM)
			GM = GameManager.GetInstance();

		if(!levelIndex.Equals(1))		level_lock = GM.GetLevelLock(worldIndex , levelIndex);
		else			level_lock = 1;
		
		star_0 = GM.GetLevelStar(worldIndex,levelIndex, 0);
		star_1 = GM.GetLevelStar(worldIndex,levelIndex, 1);
		star_2 = GM.GetLevelStar(worldIndex,levelIndex, 2);
		
		if(level_lock.Equals(0))	button.SetEnable(false);
		else {
			button.SetEnable(true);
			button.SetIndex(0);
		}
		
		// A non-empty array is expected to hold three icons, one for each star index 0 to 2.
		if(stars_icon.Length > 0) {
			if (star_0.Equals(1)) {
				// The enable coroutine starts only while the icon is off, so refreshing every
				// frame does not restart it.
				if(!stars_icon[0].IsEnable())
					this.StartCoroutine (stars_icon[0].SetEnable(true));
				stars_icon[0].SetIndex(0);
			}			
			if (star_1.Equals(1)) {
				if(!stars_icon[1].IsEnable())
					this.StartCoroutine (stars_icon[1].SetEnable(true));
				stars_icon[1].SetIndex(0);
			}
			if (star_2.Equals(1)) {
				if(!stars_icon[2].IsEnable())
					this.StartCoroutine (stars_icon[2].SetEnable(true));
				stars_icon[2].SetIndex(0);
			}
		}
		
	}
}
