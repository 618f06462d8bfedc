/*
 * On-screen input settings; when enable is true, ApplyControls reads these controls instead of the
 * keyboard axes.
 */
using UnityEngine;

[System.Serializable]
public class GuiControls
{
	public bool enable = false;
	public PlaneCrossPad crossPad;
	
	public PlaneButton buttonFire;
	public PlaneButton buttonJump;
	
	public GuiControls() {} // default constructor
}
