/*
 * Start finds the ScreenManager, the sibling ScreenStandard and the Credits_plane child, and
 * stores the texture's starting y offset. Update advances the scroll only while that
 * ScreenStandard reports it is showing, but it writes the offset back every frame.
 */
using System;
using UnityEngine;

/// <summary>
/// Scrolls the credits texture while its screen is showing. After a fixed distance it hides the
/// credits, returns to the start screen and rewinds.
/// </summary>
[System.Serializable]
[AddComponentMenu("TKR_GAME/Scripts/ScreenGame/Credits")]
public class ScreenCredits : MonoBehaviour
{
    public ScreenCredits()
    {
        this.scrollSpeed = 0.5f;
    }

    private GameObject credits_plane;
    public float scrollSpeed;
    private float offset;
    private float start_offset;
    private ScreenStandard ST;
    private ScreenManager SM;

    public virtual void Start()
    {
        if (!this.SM)
            this.SM = ScreenManager.GetInstance();
        if (!this.ST)
            this.ST = this.gameObject.GetComponent(typeof(ScreenStandard)) as ScreenStandard;
        if (!this.credits_plane)
            this.credits_plane = this.transform.FindChild("Credits_plane").gameObject;
        this.start_offset = this.credits_plane.renderer.material.GetTextureOffset("_MainTex").y;
        this.offset = this.start_offset;
        this.credits_plane.renderer.enabled = false;
    }

    public virtual void Update()
    {
        if (this.ST.IsShowing())
            this.ScrollUp();
        this.credits_plane.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, this.offset));
    }

    public virtual void ScrollUp()
    {
        if (!this.credits_plane.renderer.enabled)
            this.credits_plane.renderer.enabled = true;
        // With scrollSpeed 0.5 the offset drops by 0.025 per second, so from a starting offset of
        // 0 it passes -0.58 after about 23 seconds.
        this.offset -= Time.deltaTime * this.scrollSpeed / 20;
        if (!(this.offset >= -0.58f))
        {
            this.credits_plane.renderer.enabled = false;
            this.SM.SwitchToScreen((int) ScreenType.START);
            // Resetting offset after the switch makes the next showing start from the top, because
            // Update applies this value on the following frames.
            this.offset = this.start_offset;
        }
    }

    public virtual void Main()
    {
    }
}
