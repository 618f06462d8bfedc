/*
 * Inspector-editable shot settings that TikratorControllerFinal.DoFire reads for power, prefab and
 * rate.
 */
using UnityEngine;

[System.Serializable]
public class FireParameter
{
	public float power_fire = 10;

	public GameObject normal_ball;
	
	public float fire_rate = 0.5f;
	
	public FireParameter(){ }
}
