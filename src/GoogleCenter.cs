/*
 * As soon as this component starts, it loads the sSTART scene.
 */
using UnityEngine;

public class GoogleCenter : MonoBehaviour {

	void Start () {
		Application.LoadLevel ("sSTART");
	}

}
