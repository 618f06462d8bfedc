/*
 * Scales a heart-icon bar along x in proportion to a boss's remaining health. Start finds
 * whichever of three boss property components is in the scene and records its starting health and
 * the bar's starting x scale. Update then reads the current health each frame and resizes the bar.
 */
using UnityEngine;

[AddComponentMenu("TKR_GAME/Scripts/Plane/Boss Health Bar")]
[System.Serializable]
public class PlaneBossHealth : MonoBehaviour
{
	public GameObject heart_icons;
	private GMKProperties GMK_props;
	private RockGeantProperties GR_props;
	private VoclanoBlobProperties VB_props;
	
	private float start_health;
	private float current_health;
	private float start_scale;
	
	// Use this for initialization
	public virtual void Start ()
	{
		// If more than one boss type is found, the last assignment in each block below wins, so
		// rock-giant values override the volcano blob, which overrides GMK.
		if(!GMK_props) GMK_props = FindObjectOfType(typeof(GMKProperties)) as GMKProperties;
		if(!VB_props) VB_props = FindObjectOfType(typeof(VoclanoBlobProperties)) as VoclanoBlobProperties;
		if(!GR_props) GR_props = FindObjectOfType(typeof(RockGeantProperties)) as RockGeantProperties;
		
		if(GMK_props) start_health = GMK_props.health;
		if(VB_props) start_health = VB_props.health;
		if(GR_props) start_health = GR_props.health;
		
		start_scale = heart_icons.transform.localScale.x;
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		if(GMK_props) current_health = GMK_props.GetCurrentHealth();
		if(VB_props) current_health = VB_props.GetCurrentHealth();
		if(GR_props) current_health = GR_props.GetCurrentHealth();
		
		// Example: start_health 100, current 40 and start_scale 2 give x = 0.4 × 2 = 0.8. Below 1,
		// including when no boss was found and health stays 0, the bar collapses to zero width.
		if(current_health >= 1)
		{
			float h_scale = current_health / start_health * start_scale;
			Vector3 new_scale = heart_icons.transform.localScale;
			new_scale.x = h_scale;
			heart_icons.transform.localScale = new_scale;
		}
		else
		{
			Vector3 new_scale = heart_icons.transform.localScale;
			new_scale.x = 0;
			heart_icons.transform.localScale = new_scale;
		}
	}
}
