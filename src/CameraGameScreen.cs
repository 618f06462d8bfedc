/*
 * Moves the in-game camera between a set of screen objects and back, and picks ambient sound by
 * world. Start stores the parent and camera positions and takes the world code from the scene
 * name, through ScreenManager when it exists. Each Update pins the parent at its start position;
 * while index is 0 or more, it tweens the camera to that screen and marks it shown, and otherwise
 * tweens the camera back and resets index. SetIndex selects the screen, and DoPaused toggles the
 * game's pause.
 */
using System.Collections;
using UnityEngine;

[AddComponentMenu("TKR_GAME/Scripts/Camera/InGameScreen")]
[System.Serializable]
public class CameraGameScreen : MonoBehaviour 
{ 
    //Variables
    public Camera screen_camera;
    private Vector3 cam_pos;

      public AudioClip[] sound_list; // 0: Main, 1: Loop Base, 2: Tension
      
    public GameObject[] screens; // list of screens
    /// <summary>
    /// SetIndex writes this and Update reads it to pick the screen.
    /// </summary>
    private int index = -1; // -1 = Camera, >= : screen index 

    private GameObject current_screen; // current screen
    private Vector3 start_pos; // start position of the parent camera

    private bool paused = false; // paused status;

    private string world_index; // index of the world

  // instance
  private ScreenManager SM;
  
    // Main focus of script
    public virtual void Start () 
    { 
      start_pos = this.transform.position;
      
      if(screen_camera) // if camera exist, assign new position
        cam_pos = screen_camera.transform.position;

    // SM Getting Instance
    SM = ScreenManager.GetInstance();
      if(SM)
      {
        // The scene name needs at least one underscore: for "Level_M2", Split gives [1] = "M2",
        // while a name without one makes [1] throw.
        world_index = SM.GetCurrentScene().Split(char.Parse("_"))[1];
      }else
      {
        world_index = Application.loadedLevelName.Split(char.Parse("_"))[1];
      }
    // ----

      // sound start
      if(world_index.Equals("M1")) 
      ((AudioPlayer) GetComponent(typeof(AudioPlayer))).PlayAmbiante(sound_list[0],0.5f);

    // Each world reads its own clip from sound_list, and M3 plays louder at 0.8.
    if(world_index.Equals("M2")) 
      ((AudioPlayer) GetComponent(typeof(AudioPlayer))).PlayAmbiante(
              sound_list[1], 0.5f);

    if(world_index.Equals("M3")) 
      ((AudioPlayer) GetComponent(typeof(AudioPlayer))).PlayAmbiante(
              sound_list[2],0.8f);

    }
    
    // Main focus of script
    public virtual void Update () 
    {
      // set start position
      this.transform.position = start_pos;
      
      // move the focus of the camera
      if(index >= 0 && screens.Length > 0) // if in the screen
      {
          current_screen = screens[index];

          // Vector3.Equals compares exactly, so the tween and SetShowing(1) are issued again each
          // frame until the camera sits exactly on the screen's position.
          if(!screen_camera.gameObject.transform.position.Equals(current_screen.transform.position))
          {
              Hashtable ht = iTween.Hash(
                  "x", current_screen.transform.position.x,
                  "y", current_screen.transform.position.y,
                  "time", 0.5f
                  );
              
              // Only x and y are tweened, so the camera keeps its own depth.
              iTween.MoveTo(screen_camera.gameObject, ht);

              ((ScreenStandard) current_screen.GetComponent(typeof(ScreenStandard))).SetShowing(1);
          }
      }

      else if(!screen_camera.gameObject.transform.position.Equals(cam_pos)) // if not
      {
          // go back
          iTween.MoveTo(screen_camera.gameObject, cam_pos,0.5f);
          // This branch is also reached when screens is empty, so an index set by SetIndex is
          // dropped.
          index = -1;
      }
      
    }
    
  #region Methods

  public virtual void SetIndex (int number)
  {
    index = number;
  }

  public virtual GameObject GetScreen (int number) 
  {
    return screens[number];
  }

  /// <summary>
  /// Does nothing unless run as a coroutine; pausing waits 0.5 s before freezing, while resuming
  /// applies at once, and each run flips the state.
  /// </summary>
  public virtual System.Collections.IEnumerator DoPaused () 
  {
    
    if(!paused)
    {
      
      yield return new WaitForSeconds(0.5f);

      // With timeScale at 0, scaled waits in other coroutines stall until DoPaused runs again.
      Time.timeScale = 0; paused = true;
      AudioListener.pause = true;

        // clean memory
        System.GC.Collect();
        
    }else
    {
        Time.timeScale = 1;
        AudioListener.pause = false;
        paused = false;
    }
  }
  
  public virtual void SwitchSound () 
  {
    Debug.Log("Switch Sound");
    // M1 moves on to sound_list[1], M2 and M3 to sound_list[2]; any other world keeps its current
    // sound.
    if(world_index.Equals("M1"))
      ((AudioPlayer) gameObject.GetComponent(typeof(AudioPlayer)))
                .PlayAmbiante(sound_list[1],0.5f);
    
    if(world_index.Equals("M2") || world_index.Equals("M3"))
      ((AudioPlayer) gameObject.GetComponent(typeof(AudioPlayer)))
                .PlayAmbiante(sound_list[2],0.8f);
    
  }

  /// <summary>
  /// Reads sound_list[3], so the array needs at least four clips for this call.
  /// </summary>
  public virtual void StartBattle () 
  {
      ((AudioPlayer) gameObject.GetComponent(typeof(AudioPlayer)))
                .PlayAmbiante(sound_list[3],0.8f);

  }
  
  #endregion
}
