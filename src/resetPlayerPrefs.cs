using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[System.Serializable]
public class resetPlayerPrefs : MonoBehaviour {
	
	// Use this for initialization
	public virtual void  Start (){
	}
	public virtual void Main() {}
}
