/*
 * In the editor, while this object is selected, marks the centre of the camera's view with a small
 * yellow wire sphere.
 */
using UnityEngine;

[AddComponentMenu("TKR_GAME/Scripts/Dev Tools/Gizmo Helper")]
[System.Serializable]
public class GizmoHelper : MonoBehaviour 
{
  // point image
  private Vector2 point = Vector2.zero;
  
  public virtual void Start () 
  {
    
  }
  
  public virtual void Update () 
  {
    
  }

  public virtual void OnDrawGizmosSelected () 
  {
    point.x = camera.pixelWidth * 0.5f;
    point.y = camera.pixelHeight * 0.5f;
    
    // The pixel centre is projected onto the near clip plane, so the sphere sits just in front of
    // the lens.
    Vector3 center = camera.ScreenToWorldPoint(new Vector3(point.x,point.y,camera.nearClipPlane));
    Gizmos.color = Color.yellow;
    Gizmos.DrawWireSphere(center, 0.1f);
    
  }
}
