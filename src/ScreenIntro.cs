using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// Steps story_cell through its pictures, one every `timeout` seconds. The skip button appears
/// after the second picture. Pressing it slides the intro away and hands control to the start
/// screen.
/// </summary>
[System.Serializable]
[AddComponentMenu("TKR_GAME/Scripts/ScreenGame/Introduction")]
public class ScreenIntro : MonoBehaviour
{
    public ScreenIntro()
    {
        this.timeout = 5f;
    }

    public PlaneIcon story_cell;
    public GameObject button;
    private GameObject[] clouds;
    private Hashtable options;
    private int count;
    public float timeout;
    private float top_show;
    private ScreenManager SM;

    public virtual void Start()
    {
        this.clouds = GameObject.FindGameObjectsWithTag("BlocMovable");
        if (!this.SM)
            this.SM = ScreenManager.GetInstance();
        this.button.renderer.enabled = false;
    }

    public virtual void Update()
    {
        // IsPressed is polled every frame, so while the button is held, RemoveIntro is called
        // again on each frame.
        if (((PlaneButton) this.button.GetComponent(typeof(PlaneButton))).IsPressed())
            this.RemoveIntro(1.5f);
        else
            this.ShowCells();
        // Once the intro is marked done and has slid away, this object deactivates itself, so later
        // scene loads skip it.
        if (this.SM.IsIntroDone() && !this.GetComponent(typeof(iTween)))
            this.gameObject.SetActive(false);
    }

    private void CloudMove(bool start)
    {
        for (int i = 0; i < this.clouds.Length; i++)
            if (start)
                ((ItemAction) this.clouds[i].GetComponent(typeof(ItemAction))).movement = MovementType.HORIZONTAL;
            else
                ((ItemAction) this.clouds[i].GetComponent(typeof(ItemAction))).movement = MovementType.NONE;
    }

    public virtual void ShowCells()
    {
        // top_show starts at 0, so the first picture appears on the first frame. count is not
        // limited by the number of textures, because SetIndex ignores out-of-range values.
        if (!(Time.time <= this.top_show))
        {
            this.top_show = Time.time + this.timeout;
            this.story_cell.SetIndex(this.count);
            this.count++;
        }
        if (this.count > 1)
            this.button.renderer.enabled = true;
    }

    public virtual void RemoveIntro(float speed_move)
    {
        Hashtable args = iTween.Hash("position", new Vector3(-35, 0, 9), "easetype", "easeOutSine", "time", speed_move);
        iTween.MoveTo(this.gameObject, args);
        this.SM.SwitchToScreen((int) ScreenType.START);
        this.CloudMove(true);
        this.SM.SetIntroDone();
    }

    public virtual void Main()
    {
    }
}
