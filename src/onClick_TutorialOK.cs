/*
 * Restores Time.timeScale to 1 and destroys this button's parent object when touched.
 */
using UnityEngine;

[System.Serializable]
public class onClick_TutorialOK : MonoBehaviour
{


    public virtual void Start() {
    }

    public virtual void touch() {
        Time.timeScale = 1;
        Destroy(this.transform.parent.gameObject);
    }

}
