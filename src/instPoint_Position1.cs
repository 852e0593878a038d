/*
 * Shifts this object once at start so it sits just past a screen corner. A ray from the
 * bottom-left corner (point1 and point2 run identical code) or the bottom-right corner (point3) is
 * cast into the scene, and the object is moved by one computed distance along both x and z. Only
 * the first flag that is set applies.
 */
using UnityEngine;

[System.Serializable]
public class instPoint_Position1 : MonoBehaviour 
{		
	public bool point1;
	public bool point2;
	public bool point3;
	
	void Start () 
	{	
		// Only bit 9 is set, so the raycast hits colliders on layer 9 alone.
		int layerMask = 512;
		RaycastHit hit;	
		if(point1){
			Ray rayPoint1 = Camera.main.ScreenPointToRay(new Vector3(0,0,Camera.main.nearClipPlane));	
			Physics.Raycast(rayPoint1, out hit, Mathf.Infinity, layerMask);	
			// Moving x and z by the same amount slides the object diagonally and leaves z at hit.z
			// - 1.5. For example, z 10 and hit.z 4 give 7.5, so x and z each drop by 7.5 and z
			// ends at 2.5.
			float tempDist1 = transform.position.z - hit.point.z + 1.5f;
			Vector3 tempPos1x = transform.position;
			tempPos1x.x = transform.position.x - tempDist1;
			transform.position = tempPos1x;	
			Vector3 tempPos1z = transform.position;
			tempPos1z.z = transform.position.z - tempDist1;
			transform.position = tempPos1z;			
		}
		else if(point2){
			Ray rayPoint2 = Camera.main.ScreenPointToRay(new Vector3(0,0,Camera.main.nearClipPlane));
			Physics.Raycast(rayPoint2, out hit, Mathf.Infinity, layerMask);
			float tempDist2 = transform.position.z - hit.point.z + 1.5f;
			Vector3 tempPos2x = transform.position;
			tempPos2x.x = transform.position.x - tempDist2;
			transform.position = tempPos2x;	
			Vector3 tempPos2z = transform.position;
			tempPos2z.z = transform.position.z - tempDist2;
			transform.position = tempPos2z;
		}
		
		else if(point3){
			Ray rayPoint3 = Camera.main.ScreenPointToRay(new Vector3(Screen.width,0, Camera.main.nearClipPlane));
			Physics.Raycast(rayPoint3, out hit, Mathf.Infinity, layerMask);
			// Here x ends at hit.x + 0.5 while z drops by the same amount. For example, hit.x 8
			// and x 5 give 3.5, so x becomes 8.5 and z falls by 3.5.
			float tempDist3 = hit.point.x - transform.position.x + 0.5f;
			Vector3 tempPos3x = transform.position;
			tempPos3x.x = transform.position.x + tempDist3;
			transform.position = tempPos3x;	
			Vector3 tempPos3z = transform.position;
			tempPos3z.z = transform.position.z - tempDist3;
			transform.position = tempPos3z;			
		}	
	}

	void Update () {		
	}
}
