/*
 * Reloads the currently loaded scene by its index when touch is called.
 */
using UnityEngine;

[System.Serializable]
public class onClickSprite_Restart : MonoBehaviour
{


    public virtual void Start() {
    }

    public virtual void touch() {
        Application.LoadLevel(Application.loadedLevel);
    }

}
