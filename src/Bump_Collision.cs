using Boo.Lang.Runtime;
using UnityEngine;


[System.Serializable]
public class Bump_Collision : MonoBehaviour {

	public virtual void OnTriggerEnter ( Collider other  ) {
		MonoBehaviour.print( RuntimeServices.op_Addition( "Bump collided with: ", (object) other ) );
		if (((Component) other).tag == "pathBall") {
			((Component) other).SendMessage("callDrawInRed");
		}
	}
	
	public virtual void Main () {}
}
