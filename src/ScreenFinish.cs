/*
 * Shows the screen's button, its second child, after pop_time seconds of the screen being shown.
 * The countdown runs only while this object's ScreenStandard is showing and is never reset, so the
 * button stays visible on later showings.
 */
using System;
using UnityEngine;

[System.Serializable]
[AddComponentMenu("TKR_GAME/Scripts/ScreenGame/Finish")]
public class ScreenFinish : MonoBehaviour
{
    public ScreenFinish()
    {
        this.pop_time = 5f;
    }

    public float pop_time;
    private GameObject button;

    public virtual void Start()
    {
        this.button = this.transform.GetChild(1).gameObject;
        this.button.renderer.enabled = false;
    }

    public virtual void Update()
    {
        if (((ScreenStandard) this.gameObject.GetComponent(typeof(ScreenStandard))).IsShowing())
            if (!(this.pop_time > 0))
                this.button.renderer.enabled = true;
            else
                this.pop_time -= Time.deltaTime;
    }

    public virtual void Main()
    {
    }
}
