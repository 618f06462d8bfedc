// Stand-in for the engine's mobile joystick script (not rebuilt here): its position only.
using UnityEngine;

[System.Serializable]
[AddComponentMenu("TKR_GAME/Stand-ins/Joystick")]
public class Joystick : MonoBehaviour
{
	public Vector2 position;
}
