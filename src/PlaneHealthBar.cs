/*
 * Each Update reads health and the heart count from the TikratorProperties found in Start and sets
 * every icon's index through PlaneIcon.SetIndex. The health value is matched against exact half
 * steps from 0.5 to 5, and anything at or below zero empties all five icons. The two extra slots
 * are revealed with PlaneIcon's punch animation, so heart_icons needs at least five entries.
 */
using System;
using UnityEngine;

/// <summary>
/// Five heart icons showing health in half-heart steps. Each icon's index is 0 = empty, 1 = half, 2
/// = full. Hearts 4 and 5 (slots 3 and 4) appear once GetHearts reaches 3 and 4.
/// </summary>
[System.Serializable]
[AddComponentMenu("TKR_GAME/Scripts/Plane/Health Bar")]
public class PlaneHealthBar : MonoBehaviour
{
    public PlaneHealthBar()
    {
    }

    public PlaneIcon[] heart_icons;
    private TikratorProperties tikra_props;
    private float index;

    public virtual void Start()
    {
        this.tikra_props = UnityEngine.Object.FindObjectOfType(typeof(TikratorProperties)) as TikratorProperties;
        // Only the renderers are turned off here; Update turns them back on.
        if (this.tikra_props.GetHearts() < 3)
            this.heart_icons[3].gameObject.renderer.enabled = false;
        if (this.tikra_props.GetHearts() < 4)
            this.heart_icons[4].gameObject.renderer.enabled = false;
    }

    public virtual void Update()
    {
        // SetEnable sets enable before its first yield, so IsEnable turns true at once and the
        // reveal and its animation start only once rather than every frame.
        if (this.tikra_props.GetHearts() == 3 && !this.heart_icons[3].IsEnable())
        {
            this.heart_icons[3].gameObject.renderer.enabled = true;
            StartCoroutine_Auto(this.heart_icons[3].SetEnable(true));
        }
        if (this.tikra_props.GetHearts() == 4 && !this.heart_icons[4].IsEnable())
        {
            this.heart_icons[4].gameObject.renderer.enabled = true;
            StartCoroutine_Auto(this.heart_icons[4].SetEnable(true));
        }
        // GetHealth is compared with ==, so a value between half steps, or above 5, matches no
        // block below and leaves the icons as they were last frame.
        this.index = this.tikra_props.GetHealth();
        if (!(this.index > 0))
        {
            this.heart_icons[0].SetIndex(0);
            this.heart_icons[1].SetIndex(0);
            this.heart_icons[2].SetIndex(0);
            this.heart_icons[3].SetIndex(0);
            this.heart_icons[4].SetIndex(0);
        }
        // From here each block fills icons in order: whole hearts get index 2, a trailing half
        // gets 1 and the rest get 0, so for 2.5 the indices are 2, 2, 1, 0, 0.
        if (this.index == 0.5)
        {
            this.heart_icons[0].SetIndex(1);
            this.heart_icons[1].SetIndex(0);
            this.heart_icons[2].SetIndex(0);
            this.heart_icons[3].SetIndex(0);
            this.heart_icons[4].SetIndex(0);
        }
        if (this.index == 1)
        {
            this.heart_icons[0].SetIndex(2);
            this.heart_icons[1].SetIndex(0);
            this.heart_icons[2].SetIndex(0);
            this.heart_icons[3].SetIndex(0);
            this.heart_icons[4].SetIndex(0);
        }
        if (this.index == 1.5)
        {
            this.heart_icons[0].SetIndex(2);
            this.heart_icons[1].SetIndex(1);
            this.heart_icons[2].SetIndex(0);
            this.heart_icons[3].SetIndex(0);
            this.heart_icons[4].SetIndex(0);
        }
        if (this.index == 2)
        {
            this.heart_icons[0].SetIndex(2);
            this.heart_icons[1].SetIndex(2);
            this.heart_icons[2].SetIndex(0);
            this.heart_icons[3].SetIndex(0);
            this.heart_icons[4].SetIndex(0);
        }
        if (this.index == 2.5)
        {
            this.heart_icons[0].SetIndex(2);
            this.heart_icons[1].SetIndex(2);
            this.heart_icons[2].SetIndex(1);
            this.heart_icons[3].SetIndex(0);
            this.heart_icons[4].SetIndex(0);
        }
        if (this.index == 3)
        {
            this.heart_icons[0].SetIndex(2);
            this.heart_icons[1].SetIndex(2);
            this.heart_icons[2].SetIndex(2);
            this.heart_icons[3].SetIndex(0);
            this.heart_icons[4].SetIndex(0);
        }
        if (this.index == 3.5)
        {
            this.heart_icons[0].SetIndex(2);
            this.heart_icons[1].SetIndex(2);
            this.heart_icons[2].SetIndex(2);
            this.heart_icons[3].SetIndex(1);
            this.heart_icons[4].SetIndex(0);
        }
        if (this.index == 4)
        {
            this.heart_icons[0].SetIndex(2);
            this.heart_icons[1].SetIndex(2);
            this.heart_icons[2].SetIndex(2);
            this.heart_icons[3].SetIndex(2);
            this.heart_icons[4].SetIndex(0);
        }
        if (this.index == 4.5)
        {
            this.heart_icons[0].SetIndex(2);
            this.heart_icons[1].SetIndex(2);
            this.heart_icons[2].SetIndex(2);
            this.heart_icons[3].SetIndex(2);
            this.heart_icons[4].SetIndex(1);
        }
        if (this.index == 5)
        {
            this.heart_icons[0].SetIndex(2);
            this.heart_icons[1].SetIndex(2);
            this.heart_icons[2].SetIndex(2);
            this.heart_icons[3].SetIndex(2);
            this.heart_icons[4].SetIndex(2);
        }
    }

    public virtual void Main()
    {
    }
}
