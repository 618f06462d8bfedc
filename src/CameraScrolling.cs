using UnityEngine;

[AddComponentMenu("TKR_GAME/Scripts/Camera/Scrolling")]
[System.Serializable]
public class CameraScrolling : MonoBehaviour 
{
  public GameObject target; // target main
  public float distance = 15f; // distance target and camera and modifying
  public float springiness = 4f; // time for smooth
  public float deadZoneBuffer = 13f; // m average for drop player

  
  private float heightOffset = 0; // height of the target
  private float distanceModifier = 1f; // multiply a distance
  private float velocityLookAhead = 0f; // add distance in function of the sped character
  private Vector2 maxLookAhead = Vector2.zero; // max of the add
  
  private CameraTarget cameraTarget; // is the camera target script
  
  private Camera cam; // camera
  private Transform trans; // transform
  
  // Initialization all variables
  public virtual void Awake () 
  {
    cameraTarget = (CameraTarget) target.GetComponent(typeof(CameraTarget));

    // initialize he variables function to CameraTarget
    if(cameraTarget)
    {
      heightOffset = cameraTarget.heightOffset;
      distanceModifier = cameraTarget.distanceModifier;
      velocityLookAhead = cameraTarget.velocityLookAhead;
      maxLookAhead = cameraTarget.maxLookAhead;        
    }else
    {
      cameraTarget = null; 
    }

    // component
    cam = camera;
    trans = transform;
  }
  
  public virtual void Update () 
  {
    RescaleWindow();
  }

  // resize camera on window
  public virtual void RescaleWindow() 
  {
    
    // Koef of aspect
    float aspect_KOEF = 16f / 9f;
    // Example: 1600x900 gives 1.78, a scale of 1.0 and a full view; 1280x1024 gives 1.25, scale
    // 0.70, with bars of 0.15 top and bottom.
    float windowaspect = ((float) Screen.width) / ((float) Screen.height);
    float scale_height = windowaspect / aspect_KOEF;
    Rect position = cam.rect;
        
    if (scale_height < 1.0f)
    {
      position.width = 1f; // horizontal
      position.height = scale_height; // vertical
      position.x = 0f; // horizontal
      position.y = (1f - scale_height) / 2.0f; // vertical
      
      cam.rect = position;
    }
    else
    {
      // Wider than 16:9 gives side bars; 2560x1080 gives scale 1.33, width 0.75, offset 0.125.
      float scalewidth = 1.0f / scale_height;
      position.width = scalewidth;
      position.height = 1f;
      position.x = (1f - scalewidth) / 2.0f;
      position.y = 0f;
      cam.rect = position;
    }  
  }
  
  // main focus
  public virtual void LateUpdate () 
  {
    // Following waits for the first tenth of a second, leaving the scene's starting camera
    // position in place.
    if(Time.time >= 0.1f) // if not start
    {
      Vector3 goalPos = GetGoalPosition();

      // Lerp by a fraction of the gap each frame gives an eased follow; a higher springiness
      // closes the gap faster.
      trans.position = Vector3.Lerp(trans.position,goalPos, Time.smoothDeltaTime * springiness);
    } 
  }
  
  // calculale a goalPosition
  public virtual Vector3 GetGoalPosition () 
  {
    if(target)
    {
      Vector3 goalPos = target.transform.position;
      goalPos.y += heightOffset;
    
      // calculale a distance
      goalPos.z = -distance * distanceModifier;
      
      // add speed with velocity target
      Vector3 targetVelocity = new Vector3(0f,0f,0f);
      
      TikratorControllerFinal player_controller = (TikratorControllerFinal) target.GetComponent(typeof(TikratorControllerFinal));
      if(player_controller) // controller component
      {
       targetVelocity = player_controller.GetVelocity();
      }
      
      Vector3 velocityOffset = targetVelocity * velocityLookAhead;
      // Look-ahead with defaults: a velocity of 30 times 0.15 gives 4.5, clamped to 3 units.
      velocityOffset.x = Mathf.Clamp(velocityOffset.x, -maxLookAhead.x, maxLookAhead.x);
      velocityOffset.y = Mathf.Clamp(velocityOffset.y, -maxLookAhead.y, maxLookAhead.y);

      // add vector
      goalPos += velocityOffset;
    
      // Max of deadZone 
      goalPos.y = Mathf.Max(goalPos.y, -10 + deadZoneBuffer);
      
      return goalPos;
    }else
    {
      return trans.position;
    }
  }
}
