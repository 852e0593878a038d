/*
 * At Start, places a close button near the bottom-right of its parent camera's view; on touch it
 * sends resumeTheGame to the object named MyAds.
 */
using UnityEngine;

[System.Serializable]
public class onClick_RewardedClose : MonoBehaviour
{


    public virtual void Start() {
        position();
    }

    public virtual void touch() {
        GameObject.Find("MyAds").SendMessage("resumeTheGame");
    }

    public virtual void position() {
        Camera cam = ((Camera)this.transform.parent.GetComponent(typeof(Camera)));
        // Offsets are in world units: 3 left and 2 up from the corner.
        float deltaX = -3;
        float deltaY = 2;
        Vector3 bottomRight = cam.ScreenToWorldPoint(new Vector3(Screen.width, 0, cam.nearClipPlane));
        this.transform.position = new Vector3(bottomRight.x + deltaX, bottomRight.y + deltaY, bottomRight.z + 0.1f);
    }

}
