/*
 * Shows one digit by setting its plane's main texture to number_table[index] every frame. index
 * starts at 0 and changes only through SetIndex, which the counters and timer call, so the value
 * must stay within number_table.
 */
using System;
using UnityEngine;

[System.Serializable]
[AddComponentMenu("TKR_GAME/Scripts/Plane/Counter")]
public class PlaneCounter : MonoBehaviour
{
    public PlaneCounter()
    {
    }

    private GameObject plane;
    public Texture[] number_table;
    private int index;
    private Texture2D textureChange;

    public virtual void Start()
    {
        this.plane = this.gameObject;
    }

    public virtual void Update()
    {
        this.plane.renderer.material.mainTexture = this.number_table[this.index];
    }

    public virtual void SetIndex(int new_value)
    {
        this.index = new_value;
    }

    public virtual void Main()
    {
    }
}
