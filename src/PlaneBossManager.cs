/*
 * Shows or hides a boss bar made of the first child and that child's first two children, by
 * toggling their renderers from a flag.
 */
using UnityEngine;

[AddComponentMenu("TKR_GAME/Scripts/Plane/Boss Health Manager")]
[System.Serializable]
public class PlaneBossManager : MonoBehaviour
{
	private bool visible = false;
	
	// Use this for initialization
	public virtual void Start ()
	{
		// The three renderers are hidden at Start, and Update re-applies the flag every frame
		// afterwards.
		transform.GetChild(0).gameObject.renderer.enabled = false;
		transform.GetChild(0).transform.GetChild(0).gameObject.renderer.enabled = false;
		transform.GetChild(0).transform.GetChild(1).gameObject.renderer.enabled = false;
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		transform.GetChild(0).gameObject.renderer.enabled = visible;
		transform.GetChild(0).transform.GetChild(0).gameObject.renderer.enabled = visible;
		transform.GetChild(0).transform.GetChild(1).gameObject.renderer.enabled = visible;
	}
	
	/// <summary>
	/// Only sets the flag, so the renderers change on the next Update.
	/// </summary>
	public virtual void ShowBossBar ()
	{
		visible = true;
	}
	
	public virtual void RemoveBossBar ()
	{
		visible = false;
	}
}
