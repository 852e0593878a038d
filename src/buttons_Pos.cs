/*
 * Places this object once, at Start, against the top edge of a chosen camera. Three screen points
 * at the near clip plane are turned into world points, and the first true flag picks one of them
 * plus a fixed offset.
 */
using UnityEngine;


[System.Serializable]
public class buttons_Pos : MonoBehaviour {


	
	public bool thisIsPause;
	public bool thisIsPerkStop;
	public bool thisIsPerkExplode;
	public bool thisIsScore;
	public bool thisIsSpeed;
	public bool thisIsSpeed5x;
	public bool thisIsShare;
	public Camera cam;
	public bool setCamGUI;

	// Use this for initialization
	public virtual void Start () {
		
		if(cam == null)     
			cam = Camera.main;
		
		// setCamGUI overrides both an assigned camera and the main-camera fallback with the object
		// named CameraGUI, which must exist.
		if(setCamGUI){
			
			cam = GameObject.Find ("CameraGUI").GetComponent<Camera>();
			
		}
		
		
		Vector3 screenTopRight    = cam.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, cam.nearClipPlane));
		Vector3 screenTopLeft    = cam.ScreenToWorldPoint(new Vector3(0, Screen.height, cam.nearClipPlane));
		Vector3 screenCenterUp    = cam.ScreenToWorldPoint(new Vector3((Screen.width/2), Screen.height, cam.nearClipPlane));
		
		// Every position sits 0.1 past the near-plane point on z. Perk and speed buttons step down
		// 2.69 and 5.67 from the top, so they stack below their corner.
		if(thisIsPause)
			transform.position = new Vector3(screenTopRight.x, screenTopRight.y, screenTopRight.z+0.1f);
		else if(thisIsPerkExplode)
			transform.position = new Vector3(screenTopRight.x-0.01f, screenTopRight.y-2.69f, screenTopRight.z+0.1f);
		else if(thisIsPerkStop)
			transform.position = new Vector3(screenTopRight.x-0.01f, screenTopRight.y-5.67f, screenTopRight.z+0.1f);
		else if(thisIsScore)
			transform.position = new Vector3(screenCenterUp.x+5, screenCenterUp.y, screenCenterUp.z+0.1f);
		else if(thisIsSpeed)
			transform.position = new Vector3(screenTopLeft.x+0.01f, screenTopLeft.y-2.69f, screenTopLeft.z+0.1f);
		else if(thisIsSpeed5x)
			transform.position = new Vector3(screenTopLeft.x+0.01f, screenTopLeft.y-5.67f, screenTopLeft.z+0.1f);
		else if(thisIsShare)
			transform.position = new Vector3(screenTopLeft.x, screenTopLeft.y-0.7f, screenTopLeft.z+0.1f);



	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}

}
