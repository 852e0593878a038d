/*
 * Places this object once at Start relative to a screen anchor, so it stays pinned at any
 * resolution. Each anchor is the world point of a screen position on the camera's near clip plane.
 * deltaX and deltaY then shift it in world units, and z is pushed 0.1 past the plane. The first
 * enabled flag in the else-if chain wins, and with none set the object keeps its scene position.
 */
using UnityEngine;

[System.Serializable]
public class sSTART_Pos : MonoBehaviour
{



    // Position
    public bool TopLeft;
    public bool Bottom_Right;
    public bool Center_Right;
    public bool Center_Top;
    public bool Top_Right;
    public bool Bottom_Left;
    public bool Center;
    public bool Bottom;
    public bool thisIsTitle;

    // Public
    public Camera cam;
    public float deltaX;
    public float deltaY;

    public virtual void Start() {
        if (cam == null) cam = Camera.main;

        Vector3 tr;
        Vector3 cr;
        Vector3 ct;
        Vector3 tl;
        Vector3 br;

        Vector3 cnt;
        Vector3 title;
        Vector3 bottom;
        Vector3 bl;

        tr = cam.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, cam.nearClipPlane));

        // Screen.height / 2 is integer division, so an odd height such as 1081 gives 540.
        cr = cam.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height / 2, cam.nearClipPlane));

        tl = cam.ScreenToWorldPoint(new Vector3(0, Screen.height, cam.nearClipPlane));
        ct = cam.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height, cam.nearClipPlane));
        br = cam.ScreenToWorldPoint(new Vector3(Screen.width, 0, cam.nearClipPlane));

        cnt = cam.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, cam.nearClipPlane)); // (width / 2, height / 2)
        // The title anchor sits at 80% of the screen width, centred vertically; a 1920-pixel-wide
        // screen gives x 1536.
        title = cam.ScreenToWorldPoint(new Vector3(Screen.width * 0.8f, Screen.height / 2, cam.nearClipPlane));
        bottom = cam.ScreenToWorldPoint(new Vector3(Screen.width / 2, 0, cam.nearClipPlane));
        bl = cam.ScreenToWorldPoint(new Vector3(0, 0, cam.nearClipPlane));

        // The test order differs from the declaration order: Bottom_Left is checked after Center
        // and Bottom.
        if (TopLeft) this.transform.position = new Vector3(tl.x + deltaX, tl.y + deltaY, tl.z + 0.1f);
        else if (Bottom_Right) this.transform.position = new Vector3(br.x + deltaX, br.y + deltaY, br.z + 0.1f);
        else if (Center_Right) this.transform.position = new Vector3(cr.x + deltaX, cr.y + deltaY, cr.z + 0.1f);
        else if (Center_Top) this.transform.position = new Vector3(ct.x + deltaX, ct.y + deltaY, ct.z + 0.1f);
        else if (Top_Right) this.transform.position = new Vector3(tr.x + deltaX, tr.y + deltaY, tr.z + 0.1f);
        else if (Center) this.transform.position = new Vector3(cnt.x + deltaX, cnt.y + deltaY, cnt.z + 0.1f);
        else if (Bottom) this.transform.position = new Vector3(bottom.x + deltaX, bottom.y + deltaY, bottom.z + 0.1f);
        else if (Bottom_Left) this.transform.position = new Vector3(bl.x + deltaX, bl.y + deltaY, bl.z + 0.1f);
        else if (thisIsTitle) this.transform.position = new Vector3(title.x + deltaX, title.y + deltaY, title.z + 0.1f);
    }

    // Update is called once per frame
    public virtual void Update() {
    }

}
