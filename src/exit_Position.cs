/*
 * Moves the object just past one screen edge at start. A ray from the midpoint of the chosen edge
 * is cast against the masked layer, and the hit point plus an offset becomes the new x (left or
 * right) or z (top or bottom).
 */
using UnityEngine;

[System.Serializable]
public class exit_Position : MonoBehaviour {


	
	public bool exitRight;
	public bool exitLeft;
	public bool exitTop;
	public bool exitBottom;

	// Use this for initialization
	public virtual void Start () {

		// This is the layer mask for Raycast, so only colliders on the layer it selects are hit.
		int collisionLayer = 512;
		RaycastHit hit = new  RaycastHit();
		Ray ray;

		// 2. we get the ray

		if (exitRight) {
			ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width, Screen.height / 2, Camera.main.nearClipPlane));
			// If the ray hits nothing, hit keeps its default value, whose point is the origin.
			Physics.Raycast(ray ,  out hit,Mathf.Infinity, collisionLayer);
			Vector3 vector = transform.position;
			vector.x = hit.point.x + 0.5f;
			transform.position = vector;
		} else  if (exitLeft) {
			ray = Camera.main.ScreenPointToRay(new Vector3(0, Screen.height / 2,Camera.main.nearClipPlane));
			Physics.Raycast(ray ,  out hit,Mathf.Infinity, collisionLayer);
			Vector3 vector2 = transform.position;
			vector2.x = hit.point.x - 0.5f;
			transform.position = vector2;
		} else  if (exitTop) {
			ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height,Camera.main.nearClipPlane));
			Physics.Raycast(ray ,  out hit,Mathf.Infinity, collisionLayer);
			Vector3 vector3 = transform.position;
			vector3.z = hit.point.z + 1.5f;
			transform.position = vector3;
		} else  if (exitBottom) {
			ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2, 0,Camera.main.nearClipPlane));
			Physics.Raycast(ray ,  out hit,Mathf.Infinity, collisionLayer);
			Vector3 vector4 = transform.position;
			vector4.z = hit.point.z - 1.5f;
			transform.position = vector4;
		}

	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}

}
