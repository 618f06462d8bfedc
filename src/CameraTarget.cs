using UnityEngine;

[AddComponentMenu("TKR_GAME/Scripts/Camera/Target")]
[System.Serializable]
public class CameraTarget : MonoBehaviour 
{
  // Variables -------
  public float heightOffset; // offset the height
  public float distanceModifier = 1f; // modifying distance
  /// <summary>
  /// Multiplied by the player velocity to push the camera ahead of movement.
  /// </summary>
  public float velocityLookAhead = 0.15f; // velocity mutiple
  public Vector2 maxLookAhead = new Vector2(3f,3f); // max lookahead
}
