/*
 * Displays a health value as one of the textures in health_state, reapplied every frame from the
 * index passed to SetIndex. Each half step from 0 to 5 selects health_state[2 * index], so the
 * array needs at least eleven entries.
 */
using System;
using UnityEngine;

[System.Serializable]
[AddComponentMenu("TKR_GAME/Scripts/Plane/LifeBar")]
public class PlaneLifeBar : MonoBehaviour
{
    public PlaneLifeBar()
    {
    }

    private GameObject plane;
    public Texture[] health_state;
    private float index;

    public virtual void Start()
    {
        this.plane = this.gameObject;
    }

    public virtual void Update()
    {
        // Anything below zero falls back to the first texture, the same as zero.
        if (!(this.index >= 0))
            this.plane.renderer.material.mainTexture = this.health_state[0];
        if (this.index == 0)
            this.plane.renderer.material.mainTexture = this.health_state[0];
        // Half steps map to odd slots: 0.5 gives health_state[1] and 2.5 gives health_state[5]. A
        // value between steps matches no test and keeps the texture set earlier.
        if (this.index == 0.5)
            this.plane.renderer.material.mainTexture = this.health_state[1];
        if (this.index == 1)
            this.plane.renderer.material.mainTexture = this.health_state[2];
        if (this.index == 1.5)
            this.plane.renderer.material.mainTexture = this.health_state[3];
        if (this.index == 2)
            this.plane.renderer.material.mainTexture = this.health_state[4];
        if (this.index == 2.5)
            this.plane.renderer.material.mainTexture = this.health_state[5];
        if (this.index == 3)
            this.plane.renderer.material.mainTexture = this.health_state[6];
        if (this.index == 3.5)
            this.plane.renderer.material.mainTexture = this.health_state[7];
        if (this.index == 4)
            this.plane.renderer.material.mainTexture = this.health_state[8];
        if (this.index == 4.5)
            this.plane.renderer.material.mainTexture = this.health_state[9];
        if (this.index == 5)
            this.plane.renderer.material.mainTexture = this.health_state[10];
        // Values above 5 clamp to the last texture, health_state[10].
        if (!(this.index <= 5))
            this.plane.renderer.material.mainTexture = this.health_state[10];
    }

    public virtual void SetIndex(int new_value)
    {
        this.index = new_value;
    }

    public virtual void Main()
    {
    }
}
