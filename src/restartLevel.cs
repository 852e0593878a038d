using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[System.Serializable]
public class restartLevel : MonoBehaviour {
	
	public virtual void  Start (){
	}
	
	public virtual void  OnMouseDown (){
		Application.LoadLevel(Application.loadedLevel);
	}
	public virtual void Main() {}
}
