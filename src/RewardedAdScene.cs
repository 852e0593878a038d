/*
 * A component whose Start and Update methods are empty and do nothing.
 */
using UnityEngine;

public class RewardedAdScene : MonoBehaviour {

	// Use this for initialization
	void Start () {

    }
	
	// Update is called once per frame
	void Update () {
	}
}
