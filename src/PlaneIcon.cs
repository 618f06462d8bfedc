/*
 * Lets an icon's material be picked by index from the textures array and can reveal the icon with
 * an iTween punch-scale. Start records the scene position before ReScale optionally moves the icon
 * in front of the main camera, so GetStartPosition returns the placed position rather than the
 * rescaled one.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
[AddComponentMenu("TKR_GAME/Scripts/Plane/Icon")]
public class PlaneIcon : MonoBehaviour
{
    public PlaneIcon()
    {
        this.auto_scale = true;
        this.start_pos = Vector3.zero;
    }

    public bool enable;
    public bool auto_scale;
    public Material[] textures;
    private float scale_x;
    private float scale_z;
    private Vector3 start_pos;

    public virtual void Start()
    {
        this.start_pos = this.transform.position;
        if (this.auto_scale)
            this.ReScale();
    }

    public virtual void Update()
    {
        // While disabled, the renderer is reset each frame to the first entry of its own materials
        // list.
        if (!this.enable)
            this.renderer.material = this.renderer.materials[0];
    }

    private void ReScale()
    {
        // Finds the z at which the main camera sees a view 9 units wide. At 1280x720 and a 60
        // degree field of view, 9 / 1280 * 720 = 5.0625, and dividing by 2 * tan(30°) ≈ 1.155
        // gives about 4.38.
        float frustum_width = 9f;
        float distance = frustum_width / Screen.width * Screen.height;
        distance /= 2f * Mathf.Tan(0.5f * Camera.main.fieldOfView * Mathf.Deg2Rad);
        Vector3 cam_pos = Camera.main.transform.position;
        // The icon takes the camera's x and y, and its z becomes that distance rather than an
        // offset from the camera.
        cam_pos.z = distance;
        this.transform.position = cam_pos;
    }

    public virtual IEnumerator SetEnable(bool state)
    {
        this.enable = state;
        // enable is set before the wait, so IsEnable reports true at once while the punch starts
        // one second later.
        yield return new WaitForSeconds(1f);
        this.Scale(new Vector3(0.05f, 0, 0.05f));
    }

    public virtual bool IsEnable()
    {
        return this.enable;
    }

    public virtual void SetIndex(int index_texture)
    {
        // An index at or past the array end, or an empty array, leaves the material unchanged.
        if (this.textures.Length > 0 && index_texture < this.textures.Length)
            this.renderer.material = this.textures[index_texture];
    }

    private void Scale(Vector3 axis)
    {
        Hashtable args = iTween.Hash("x", axis.x, "y", axis.y, "z", axis.z, "time", 1.5f, "transition", "easeInOutElastic");
        iTween.PunchScale(this.gameObject, args);
    }

    public virtual Vector3 GetStartPosition()
    {
        return this.start_pos;
    }

    public virtual void Main()
    {
    }
}
