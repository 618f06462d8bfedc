/*
 * Empty Start and Update; attaching this component changes nothing.
 */
using UnityEngine;

[System.Serializable]
public class ScrollingAction : MonoBehaviour 
{
	public virtual void Start () 
	{
	}

	public virtual void Update () 
	{
	}
}
