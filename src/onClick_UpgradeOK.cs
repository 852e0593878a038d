/*
 * On touch, asks Managers_UI, found once at Start, to hide the dialog numbered upgradeNum.
 */
using UnityEngine;

[System.Serializable]
public class onClick_UpgradeOK : MonoBehaviour
{


    // Public
    public int upgradeNum;
    // Private
    private GameObject managersUI;

    public virtual void Start() {
        managersUI = GameObject.Find("Managers_UI");
    }

    public virtual void touch() {
        managersUI.SendMessage("hideDialog", upgradeNum);
    }

}
