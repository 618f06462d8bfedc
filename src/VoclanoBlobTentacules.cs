/*
 * Handles trigger hits on the boss's tentacles. A hero weapon damages the boss only while the boss
 * is not attacking: 3 damage with the big ball, otherwise 1. While the boss attacks, touching the
 * player deals 0.5 damage and spawns an effect. Boss objects are found once at Start, and the
 * player's properties are searched for each frame until found.
 */
using UnityEngine;

[AddComponentMenu("TKR_GAME/Scripts/Items/VolcanoBlobTentacules")]
[System.Serializable]
public class VoclanoBlobTentacules : MonoBehaviour {
	public GameObject target_FX;
	private GameObject pouf;
	private VoclanoBlobProperties boss_props;
	private VoclanoBlobController boss_ctrls;
	private TikratorProperties tikra_props;

	public void Start (){
		boss_props = (VoclanoBlobProperties)FindObjectOfType (typeof(VoclanoBlobProperties));
		boss_ctrls = (VoclanoBlobController)FindObjectOfType (typeof(VoclanoBlobController));
	}
	
	public void Update(){
		if (!tikra_props)
			tikra_props = FindObjectOfType(typeof(TikratorProperties)) as TikratorProperties;
	}

	public void MakeFXExplosion(){
		pouf = Instantiate(target_FX, collider.transform.position, Quaternion.identity) as GameObject;
		// The effect prefab is scaled up 75 times to match the boss's size.
		pouf.transform.localScale = pouf.transform.localScale * 75;
		DestroyObject(pouf, 0.5f);
	}
	
	public void OnTriggerEnter (Collider other){
		if (other.tag.Equals("Weapon_hero") && !boss_ctrls.IsInAttack()){
			if(tikra_props.IsBigBall())
				boss_props.AddDamage(3);
			else
				boss_props.AddDamage(1);
		}
		if (other.tag.Equals ("Tikrator") && boss_ctrls.IsInAttack()){
			StartCoroutine(tikra_props.AddDamage(0.5f));
			MakeFXExplosion();
			
		}
	}
}
