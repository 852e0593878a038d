/*
 * An empty MonoBehaviour that adds no behaviour of its own.
 */
using UnityEngine;

[System.Serializable]
public class revMob : MonoBehaviour {
}
