/*
 * Mirrors player state from the TikratorProperties found in Start onto HUD objects each frame. The
 * life count goes to a PlaneCounter digit, and the key, big ball and rafale ball icons are shown
 * or hidden by HasKey, IsBigBall and IsSpeedBall. Any unassigned slot is skipped.
 */
using System;
using UnityEngine;

[System.Serializable]
[AddComponentMenu("TKR_GAME/Scripts/Plane/LifeManager")]
public class PlaneLifeManager : MonoBehaviour
{
    public PlaneLifeManager()
    {
    }

    public GameObject lives;
    public GameObject keys;
    public GameObject big_ball;
    public GameObject rafale_ball;
    private int index;
    private TikratorProperties tikra_props;

    public virtual void Start()
    {
        this.tikra_props = UnityEngine.Object.FindObjectOfType(typeof(TikratorProperties)) as TikratorProperties;
    }

    public virtual void Update()
    {
        // lives is used directly as the digit index, so it must stay within that counter's
        // number_table.
        if (this.lives)
            ((PlaneCounter) this.lives.GetComponent(typeof(PlaneCounter))).SetIndex(this.tikra_props.lives);
        if (this.keys)
            if (this.tikra_props.HasKey())
                this.keys.renderer.enabled = true;
            else
                this.keys.renderer.enabled = false;
        if (this.big_ball)
            if (this.tikra_props.IsBigBall())
                this.big_ball.renderer.enabled = true;
            else
                this.big_ball.renderer.enabled = false;
        if (this.rafale_ball)
            if (this.tikra_props.IsSpeedBall())
                this.rafale_ball.renderer.enabled = true;
            else
                this.rafale_ball.renderer.enabled = false;
    }

    public virtual void Main()
    {
    }
}
