/*
 * Traces the mouse while the left button is held. A repeating call samples the cursor into a
 * growing point array, and each frame that array is copied into the LineRenderer; releasing the
 * button stops sampling and clears the line.
 */
using UnityEngine;


[System.Serializable]
[RequireComponent (typeof (LineRenderer))]
public class drawLineMouse : MonoBehaviour {


	
	public LineRenderer lineRenderer;
	public Vector3[] myPoints;

	// Use this for initialization
	public virtual void Start () {

		lineRenderer = GetComponent(typeof(LineRenderer)) as LineRenderer;
		lineRenderer.SetWidth (0.2f, 0.2f);
	
	}
	
	// Update is called once per frame
	public virtual void Update () {

		if(myPoints != null){
			lineRenderer.SetVertexCount(myPoints.Length);
			for(int i = 0; i < myPoints.Length; i++){
				lineRenderer.SetPosition(i, myPoints[i]);
			}
		}
		else
			lineRenderer.SetVertexCount(0);
		
		// Sampling starts 0.1 s after the press and repeats every 0.1 s until release.
		if(Input.GetMouseButtonDown(0))
			InvokeRepeating("AddPoint", 0.1f, 0.1f);
		if(Input.GetMouseButtonUp(0)){
			// With no name given, CancelInvoke stops every pending Invoke on this component.
			CancelInvoke();
			myPoints = null;
		}
	}
	
	public virtual void AddPoint () {
		Debug.Log("Add");
		Vector3[] TmpMyPoints = null;
		var i = 0;
		
		if(myPoints == null)
			TmpMyPoints = new Vector3[1];
		else {
			TmpMyPoints = new Vector3[myPoints.Length + 1];
			for(i = 0; i < myPoints.Length; i++){
				TmpMyPoints[i] = myPoints[i];
			}
		}
		var mousePosition = Input.mousePosition;
		mousePosition.z = 10;
		// The copy loop leaves i at the old length, which is the new last slot; with no points it
		// stays 0. z 10 places the point 10 units from the camera.
		TmpMyPoints[i] =  Camera.main.ScreenToWorldPoint(mousePosition);

		myPoints = new Vector3[TmpMyPoints.Length];
		for(i = 0; i < myPoints.Length; i++){
			myPoints[i] = TmpMyPoints[i];
		}
	}

}
