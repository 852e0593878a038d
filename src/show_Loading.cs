/*
 * Spawns the loading prefab when an object sends it showLoading.
 */
using UnityEngine;

[System.Serializable]
public class show_Loading : MonoBehaviour
{


    // Public
    public GameObject loading;

    public virtual void showLoading() {
        Instantiate(loading);
    }

}
