using UnityEngine;

[AddComponentMenu("TKR_GAME/Scripts/Camera/SmoothFollow2D")]
[System.Serializable]
public class CameraSmoothFollow2D : MonoBehaviour 
{
  public Transform target; // target to follow, set by the bosses' SwitchTarget
  public float smoothTime = 0.3f; // time for smooth

  // follow the target on x and y, keep its own z
  public virtual void LateUpdate () 
  {
    if(target)
    {
      Vector3 pos = transform.position;
      pos.x = Mathf.Lerp(pos.x, target.position.x, Time.deltaTime / smoothTime);
      pos.y = Mathf.Lerp(pos.y, target.position.y, Time.deltaTime / smoothTime);
      transform.position = pos;
    }
  }
}
