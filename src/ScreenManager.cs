/*
 * Keeps one persistent screen manager across scene loads and switches between menu screens found
 * by tag. Awake settles the static instance, its menu camera and its first screen. Each Update
 * keeps that camera enabled and calls ShowScreen on the current screen, while SwitchToScreen calls
 * RemoveScreen on the old screen before looking up the new one. SwitchToScene loads a level and
 * can queue a screen jump, which Update completes once that screen exists.
 */
using System;
using UnityEngine;

[System.Serializable]
[AddComponentMenu("TKR_GAME/Scripts/ScreenStandard/Manager")]
public class ScreenManager : MonoBehaviour
{
    public ScreenManager()
    {
        this.current_scene = "NONE";
    }

    [System.NonSerialized()]
    private static ScreenManager Instance;
    private int ID;
    private ScreenStandard current_screen;
    private string current_scene;
    private Camera current_camera;
    private bool jump_screen;
    private int screen_target;
    private bool intro_done;
    private GameSceneLoader GSL;

    public virtual void Awake()
    {
        // The first Awake stores whatever ScreenManager FindObjectOfType returns. A later
        // duplicate destroys its own GameObject, but the rest of this method still runs against
        // the stored instance.
        if (ScreenManager.Instance == null)
            ScreenManager.Instance = (ScreenManager) UnityEngine.Object.FindObjectOfType(typeof(ScreenManager));
        else if (ScreenManager.Instance != this)
            UnityEngine.Object.DestroyImmediate(this.gameObject, true);
        // ID holds the persistent instance's id, even when this object is a duplicate.
        this.ID = ScreenManager.Instance.GetInstanceID();
        UnityEngine.Object.DontDestroyOnLoad(ScreenManager.Instance);
        // Camera and screen are set on the persistent instance, whose intro_done survives a
        // reload, so after one the menu opens on the start screen instead of the intro.
        ScreenManager.Instance.current_camera = this.GetCamera("Menu_camera");
        if (!ScreenManager.Instance.intro_done)
            ScreenManager.Instance.current_screen = this.GetScreen(0);
        else
            ScreenManager.Instance.current_screen = this.GetScreen((int) ScreenType.START);
        if (ScreenManager.Instance.current_screen)
            ScreenManager.Instance.current_screen.autoScale = true;
    }

    public virtual void OnApplicationQuit()
    {
        // Clears the static reference, so GetInstance returns null afterwards.
        ScreenManager.Instance = null;
    }

    public static ScreenManager GetInstance()
    {
        return ScreenManager.Instance;
    }

    public virtual void Update()
    {
        if (this.current_camera)
            this.current_camera.enabled = true;
        // A jump requested by SwitchToScene waits until the target screen can be found by tag, so
        // one that goes through Loading_scene runs once the level itself is loaded.
        if (this.jump_screen && this.GetScreen(this.screen_target))
        {
            this.SwitchToScreen(this.screen_target);
            this.jump_screen = false;
        }
        if (this.current_screen)
            this.current_screen.ShowScreen();
    }

    public virtual void SwitchToScreen(int index_screen)
    {
        if (this.current_screen)
            this.current_screen.RemoveScreen();
        // If no screen of that type is tagged in the scene, current_screen becomes null and Update
        // shows nothing until another switch.
        this.current_screen = this.GetScreen(index_screen);
    }

    public virtual void SwitchToScene(string target_scene, int index_screen, bool is_jump)
    {
        // With is_jump false, any jump already pending is left as it was.
        if (is_jump)
        {
            this.screen_target = index_screen;
            this.jump_screen = is_jump;
        }
        this.current_scene = target_scene;
        GC.Collect();
        // Every scene except Main_menu is loaded through Loading_scene, and the requested name
        // stays in current_scene, readable through GetCurrentScene.
        if (!this.current_scene.Equals("Main_menu"))
            Application.LoadLevel("Loading_scene");
        else
            Application.LoadLevel(this.current_scene);
    }

    /// <summary>
    /// Returns the first object tagged ScreenStandard whose ScreenStandard.type equals the given
    /// number, or null. Each tagged object must carry a ScreenStandard component.
    /// </summary>
    public virtual ScreenStandard GetScreen(int type_screen)
    {
        GameObject[] menu_screens = GameObject.FindGameObjectsWithTag("ScreenStandard");
        if (menu_screens != null)
        {
            for (int i = 0; i < menu_screens.Length; i++)
                if ((int) ((ScreenStandard) menu_screens[i].GetComponent(typeof(ScreenStandard))).type == type_screen)
                    return (ScreenStandard) menu_screens[i].GetComponent(typeof(ScreenStandard));
        }
        return null;
    }

    /// <summary>
    /// Returns only a camera that is both tagged MainCamera and has this exact name. Otherwise it
    /// returns null, and Update then enables no camera.
    /// </summary>
    public virtual Camera GetCamera(string name_camera)
    {
        Camera[] cams = (Camera[]) UnityEngine.Object.FindObjectsOfType(typeof(Camera));
        for (int i = 0; i < cams.Length; i++)
        {
            Camera c = cams[i];
            if (c.gameObject.tag == "MainCamera" && c.name == name_camera)
                return c;
        }
        return null;
    }

    public virtual bool IsIntroDone()
    {
        return this.intro_done;
    }

    public virtual void SetIntroDone()
    {
        this.intro_done = true;
    }

    public virtual string GetCurrentScene()
    {
        return this.current_scene;
    }

    public virtual void Main()
    {
    }
}
