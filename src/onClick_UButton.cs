/*
 * On touch, asks the object named Managers_UI, found once at Start, to show the dialog numbered
 * upgradeNum.
 */
using UnityEngine;

[System.Serializable]
public class onClick_UButton : MonoBehaviour
{


    // Public
    public int upgradeNum;
    // Private
    private GameObject managersUI;

    public virtual void Start() {
        managersUI = GameObject.Find("Managers_UI");
    }

    public virtual void touch() {
        managersUI.SendMessage("showDialog", upgradeNum);
    }

}
