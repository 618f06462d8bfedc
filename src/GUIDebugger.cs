/*
 * Shows each frame on a GUIText whether the object named Tikrator currently has the big fire ball,
 * read through the TikratorProperties that Start looks up once.
 */
using UnityEngine;

[AddComponentMenu("TKR_GAME/Scripts/Dev Tools/GUI Debugger")]
[System.Serializable]
public class GUIDebugger : MonoBehaviour 
{
    // Texts
    public GUIText fire;
    
    private TikratorProperties tikra_props;
    
    public virtual void Start () 
    {
        tikra_props = (TikratorProperties) GameObject.Find("Tikrator").GetComponent(typeof(TikratorProperties));            
    }
    
    public virtual void Update () 
    {
        // Printing
        if(tikra_props.IsBigBall())
            fire.text = "Fire : BigBall";
        else
            fire.text = "Fire : NormalBall";
    }
    
}
