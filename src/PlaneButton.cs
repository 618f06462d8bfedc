/*
 * Turns a plane mesh into a clickable button driven by mouse or touch raycasts against its own
 * collider. Update polls input each frame and starts the DoAction coroutine on a press. DoAction
 * punches the scale, waits timeout seconds, then runs the action for the button's type. A static
 * list of all buttons lets a button that takes a finger release that finger from every other
 * button. InitLink works out scene and screen targets from the current level name.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("TKR_GAME/Scripts/Plane/Button")]
[System.Serializable]
public class PlaneButton : MonoBehaviour
{
	/// <summary>
	/// When false, Update ignores input, shows the first material and clears the enumeration flag.
	/// </summary>
	private bool enable = true;
	
	public bool auto_scale;
	public bool position_fixed;
	/// <summary>
	/// Selects the action in DoAction and whether held input counts as pressed.
	/// </summary>
	public PlaneButtonType type = PlaneButtonType.NONE;
	public float speed_move = 1.5f;
	public TargetScreen screen_target = TargetScreen.NONE;
	/// <summary>
	/// Set through SetTargetScene or computed by InitLink.
	/// </summary>
	private string scene_target;
	public float timeout = 0.5f;
	
	public Material[] textures;
	private string world;
	private int level;
	
	private GameManager GM;
	private Camera main_cam;
	private Vector3 screen_pos;
	/// <summary>
	/// Index into textures, applied each enabled frame only when it is within range.
	/// </summary>
	private int index;
	
	private float scale_x;
	private float scale_z;
	
	private int touches;
	private ScreenManager SM;
	private GameChallenge GCE;
	
	[System.NonSerialized]
	private static float tapTimeDelta = 2.5f;
	private float tapCount;
	private float tapTimeWindow;
	/// <summary>
	/// -1 means no finger is latched to this button.
	/// </summary>
	private int lastFingerId = -1;
	
	[ System.NonSerialized]
	private static PlaneButton[] buttons;
	
	[ System.NonSerialized]
	private static bool enumeratedButtons = false;
	
	// Use this for initialization
	public virtual void Start ()
	{		
		if(!GM) GM = GameManager.GetInstance();
		if(!SM) SM = ScreenManager.GetInstance();
		if(!GCE) GCE = FindObjectOfType(typeof(GameChallenge)) as GameChallenge;
		if(!main_cam) main_cam = GetMainCamera();
		// Viewport position captured once here, which position_fixed keeps restoring.
		if(main_cam) screen_pos = main_cam.WorldToViewportPoint(transform.position);
		if(auto_scale) ReScale();
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		// Keeps the button pinned every frame to the viewport point it had at Start.
		if(position_fixed) transform.position = main_cam.ViewportToWorldPoint(screen_pos);
		
		if(enable)
		{
			if (!enumeratedButtons)
			{
				buttons = FindObjectsOfType(typeof(PlaneButton)) as PlaneButton[];
				enumeratedButtons = true;
			}
			
			// When the window runs out, the tap count resets.
			if(tapTimeWindow > 0) tapTimeWindow -= Time.deltaTime;
			else tapCount = 0;
			
			// Each detected press starts a new coroutine. Held directional input can therefore
			// start one per frame.
			if(GetMousePressed() || GetFingerPressed()) StartCoroutine(DoAction());
			
			if(this.textures.Length > index) this.renderer.material = textures[index];
			
			// The SOUND button picks texture 1 when sound is on and texture 0 when it is off.
			if(type.Equals(PlaneButtonType.SOUND))
			{
				if(GM && GM.IsSoundEnable()) SetIndex(1);
				else SetIndex(0);
			}
		}
		else
		{
			renderer.material = renderer.materials[0];
			enumeratedButtons = false;
		}
	}
	
	public virtual void SetIndex (int index_texture)
	{
		index = index_texture;
	}
	
	/// <summary>
	/// Sizes x and z from the first texture's pixel dimensions divided by 1000. For example,
	/// 512×256 gives x 0.512 and z 0.256. If there are no textures, the renderer's materials are
	/// used instead.
	/// </summary>
	private void ReScale () 
	{
		if(textures.Length.Equals(0)) textures = renderer.materials;
			
		scale_z = textures[0].mainTexture.height;
		scale_x = textures[0].mainTexture.width;
			
		float scale_fx = scale_x / 1000;
		Vector3 scale_new = transform.localScale;
		transform.localScale = scale_new = new Vector3(scale_fx, scale_new.y, scale_new.z);
			
		float scale_fz = scale_z / 1000;
		scale_new = transform.localScale;
		transform.localScale = scale_new = new Vector3(scale_new.x, scale_new.y, scale_fz);
	}
	
	/// <summary>
	/// The type checks run in sequence, and one type matches one branch.
	/// </summary>
	private IEnumerator DoAction ()
	{
		if(type.Equals(PlaneButtonType.SWITCH_SCREEN))
		{
			Scale(new Vector3(0.05f, 0f, 0.05f));
			
			// Called before the wait so the targets are ready when the switch happens.
			InitLink();
			yield return new WaitForSeconds(timeout);
			
			if(SM) SM.SwitchToScreen((int)screen_target);
			else print("NO ScreenManager on " + type);
		}
		
		if(type.Equals(PlaneButtonType.QUIT))
		{
			Scale(new Vector3(0.05f, 0f, 0.05f));
			
			yield return new WaitForSeconds(timeout);
			
			if(GM) GM.QuitApplication();
			else Application.Quit();
		}
		
		if(type.Equals(PlaneButtonType.SWITCH_SCENE))
		{
			// WaitForSeconds runs on scaled time, so with a timeScale of 0 the wait below would
			// never finish.
			if(Time.timeScale == 0) Time.timeScale = 1;
			
			Scale(new Vector3(0.05f, 0f, 0.05f));
			
			InitLink();
			yield return new WaitForSeconds(timeout);
			
			// A non-NONE screen target is passed with the flag set to true; otherwise screen 0 is
			// passed with false.
			if(SM)
				if(screen_target != TargetScreen.NONE) SM.SwitchToScene(scene_target , (int)screen_target, true);
				else SM.SwitchToScene(scene_target, 0, false);
			else print("NO ScreenManager on " + type);
		}
		
		if(type.Equals(PlaneButtonType.SOUND))
		{
			if(Time.timeScale == 0) Time.timeScale = 1;
			
			Scale(new Vector3(0.05f, 0f, 0.05f));
			
			yield return new WaitForSeconds(timeout);
			
			if(GM) GM.SetSound();
		}
		
		if(type.Equals(PlaneButtonType.RESTART))
		{
			if(Time.timeScale == 0) Time.timeScale = 1;
			
			Scale(new Vector3(0.05f, 0f, 0.05f));
			
			yield return new WaitForSeconds(timeout);
			
			if(GCE) GCE.RestartLevel();
		}
		
		if(type.Equals(PlaneButtonType.PAUSE))
		{
			if(Time.timeScale == 0) Time.timeScale = 1;
			
			Scale(new Vector3(0.05f, 0f, 0.05f));
			
			yield return new WaitForSeconds(timeout);
			
			if(GCE) GCE.PauseLevel();
		}
		
		// These types have no action here beyond the visual punch.
		if(type.Equals(PlaneButtonType.NONE) || type.Equals(PlaneButtonType.UP) || type.Equals(PlaneButtonType.DOWN)
			|| type.Equals(PlaneButtonType.LEFT) || type.Equals(PlaneButtonType.RIGHT) || type.Equals(PlaneButtonType.FIRE)
			|| type.Equals(PlaneButtonType.JUMP) || type.Equals(PlaneButtonType.LANGUAGE) || type.Equals(PlaneButtonType.PAIEMENT)) Scale(new Vector3(0.05f, 0f, 0.05f));
	}
	
	private void Scale (Vector3 axis)
	{
		Hashtable options = iTween.Hash("x", axis.x, "y", axis.y, "z", axis.z, "time", speed_move, "easetype", "easeInOutElastic");
		iTween.PunchScale(gameObject, options);
	}
	
	/// <summary>
	/// Directional buttons react while the button is held; other types react only on the frame it
	/// goes down. The ray must hit this button's own collider within 500 units.
	/// </summary>
	private bool GetMousePressed ()
	{
		bool mouse;
		
		if(type.Equals(PlaneButtonType.DOWN) || type.Equals(PlaneButtonType.UP) || type.Equals(PlaneButtonType.LEFT) || type.Equals(PlaneButtonType.RIGHT))
			mouse = Input.GetMouseButton(0);
		else
			mouse = Input.GetMouseButtonDown(0);
		
		if(mouse)
		{
			var ray = main_cam.ScreenPointToRay(Input.mousePosition);
			var hit = new RaycastHit();
				                
			if(Physics.Raycast(ray, out hit, 500) && hit.collider.Equals(collider)) return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// The first touch whose ray hits this collider and is latched here decides the result. A
	/// finger not yet latched becomes latched, counts as a tap and is released from every other
	/// button, so each finger drives one button at a time.
	/// </summary>
	private bool GetFingerPressed ()
	{
		bool action = false;
		touches = Input.touchCount;
		
		if(touches > 0)
		{
			for(int i = 0; i < touches; i++)
			{
				Touch touch = Input.GetTouch(i);
				Ray ray = main_cam.ScreenPointToRay(touch.position);
				RaycastHit hit = new RaycastHit();
				
				if(Physics.Raycast(ray, out hit, 256) && hit.collider.Equals(collider))
				{
					if (lastFingerId == -1 || lastFingerId != touch.fingerId)
					{
						lastFingerId = touch.fingerId;
						// Example: a second tap within 2.5 s raises the count to 2. A tap after
						// the window closes restarts the count at 1 and reopens the window.
						if(tapTimeWindow > 0) tapCount += 1;
						else
						{
							tapCount = 1;
							tapTimeWindow = tapTimeDelta;
						}
						
						for(int j = 0; j < buttons.Length; j++)
							if (buttons[j] != this)
								buttons[j].LatchedFinger(touch.fingerId);
					}
					
					if(lastFingerId == touch.fingerId)
					{
						if(type.Equals(PlaneButtonType.DOWN) || type.Equals(PlaneButtonType.UP) || type.Equals(PlaneButtonType.LEFT)
							|| type.Equals(PlaneButtonType.RIGHT) || type.Equals(PlaneButtonType.JUMP) || type.Equals(PlaneButtonType.FIRE))
						{
							// Held types stay pressed while the touch is beginning or stationary;
							// a moving touch reads as not pressed.
							action = touch.phase.Equals(TouchPhase.Began) || touch.phase.Equals(TouchPhase.Stationary);
						}
						else
						{
							action = touch.phase.Equals(TouchPhase.Began);
						}
						
						if(touch.phase.Equals(TouchPhase.Ended)) action = false;
						// Keeps the larger of the local count and the platform's own tap count.
						if(touch.tapCount > tapCount) tapCount = touch.tapCount;
						
						return action;
					}
				}
			}
		}
		
		return action;
	}
	
	/// <summary>
	/// Returns the first camera tagged MainCamera, or null when none is found.
	/// </summary>
	private Camera GetMainCamera ()
	{
		Camera[] cams = FindObjectsOfType(typeof(Camera)) as Camera[];
		
		foreach(Camera c in cams)
		{
			if(c.gameObject.tag.Equals("MainCamera"))
				return c;
		}
		
		return null;
	}
	
	/// <summary>
	/// Only for SWITCH_SCENE outside the main menu. The level name is split on '_'. For
	/// "TK_M1_Lvl3", the world is "M1" and the character at index 3 of "Lvl3" gives level 3. Only
	/// one digit is read.
	/// </summary>
	private void InitLink ()
	{
		if(!Application.loadedLevelName.Equals("Main_menu"))
		{
			if(type.Equals(PlaneButtonType.SWITCH_SCENE))
			{
				if(SM)
				{
					world = SM.GetCurrentScene().Split(char.Parse("_"))[1];
					level = int.Parse(SM.GetCurrentScene().Split(char.Parse("_"))[2].Substring(3, 1));
				}
				else
				{
					world = Application.loadedLevelName.Split(char.Parse("_"))[1];
					level = int.Parse(Application.loadedLevelName.Split(char.Parse("_"))[2].Substring(3, 1));
				}
				
				if(gameObject.name.Equals("Continu_button"))
				{
					// Level 5 ends a world and returns to the main menu, with the screen chosen by
					// world.
					if(level == 5)
					{
						scene_target = "Main_menu";
						
						// The else pairs with the full-version test, so M1 without the full
						// version goes to PAYBACK.
						if(world.Equals("M1")) if(GM && GM.IsFullVersion()) screen_target = TargetScreen.WORLD_2; else screen_target = TargetScreen.PAYBACK;
						if(world.Equals("M2")) screen_target = TargetScreen.WORLD_3;
						if(world.Equals("M3")) screen_target = TargetScreen.FINISH;
					}
					else
					{
						// Rebuilds the name format that was parsed above, e.g. M1 level 3 gives
						// "TK_M1_Lvl4".
						scene_target = "TK_" + world + "_Lvl" + (level + 1);
						screen_target = TargetScreen.NONE;
					}
				}
				else if(gameObject.name.Equals("Menu_button"))
				{
					if(world.Equals("M1")) screen_target = TargetScreen.WORLD_1;
					if(world.Equals("M2")) screen_target = TargetScreen.WORLD_2;
					if(world.Equals("M3")) screen_target = TargetScreen.WORLD_3;
					
					scene_target = "Main_menu";
				}
			}
		}
	}
	
	/// <summary>
	/// Called by the button that has just latched this finger, so this button lets it go.
	/// </summary>
	private void LatchedFinger (int fingerId)
	{
		if (lastFingerId == fingerId) lastFingerId = -1;
	}
	
	/// <summary>
	/// Polling also updates the tap count and finger latches as a side effect.
	/// </summary>
	public virtual bool IsPressed ()
	{
		return GetMousePressed() || GetFingerPressed();
	}
	
	public virtual void SetEnable (bool state)
	{
		enable = state;
	}
	
	public virtual bool IsEnable ()
	{
		return enable;
	}
	
	public virtual void SetTargetScene (string scene)
	{
		scene_target = scene;
	}
	
	public virtual void SetTargetScreen (TargetScreen screen)
	{
		screen_target = screen;
	}
}
