/*
 * Each Update polls the four PlaneButton references and stores the result in position. GetX and
 * GetY return that state truncated to int, so readers see whatever the most recent Update found.
 */
using System;
using UnityEngine;

/// <summary>
/// Turns the four PlaneButton children into an x/y direction. Right and up give +1, left and down
/// -1, as the keyboard axes do.
/// </summary>
[System.Serializable]
[AddComponentMenu("TKR_GAME/Scripts/Plane/CrossPad")]
public class PlaneCrossPad : MonoBehaviour
{
    public PlaneCrossPad()
    {
    }

    public GameObject UP;
    public GameObject DOWN;
    public GameObject LEFT;
    public GameObject RIGHT;
    private Vector2 position;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // Up is checked before down, so holding both gives 1; an unassigned button counts as not
        // pressed.
        if (this.UP && ((PlaneButton) this.UP.GetComponent(typeof(PlaneButton))).IsPressed())
            this.position.y = 1;
        else if (this.DOWN && ((PlaneButton) this.DOWN.GetComponent(typeof(PlaneButton))).IsPressed())
            this.position.y = -1;
        else
            this.position.y = 0;
        // Likewise left wins over right when both are held, giving -1.
        if (this.LEFT && ((PlaneButton) this.LEFT.GetComponent(typeof(PlaneButton))).IsPressed())
            this.position.x = -1;
        else if (this.RIGHT && ((PlaneButton) this.RIGHT.GetComponent(typeof(PlaneButton))).IsPressed())
            this.position.x = 1;
        else
            this.position.x = 0;
    }

    public virtual int GetX()
    {
        return (int) this.position.x;
    }

    public virtual int GetY()
    {
        return (int) this.position.y;
    }

    public virtual void Main()
    {
    }
}
