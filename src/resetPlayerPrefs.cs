using UnityEngine;

[System.Serializable]
public class resetPlayerPrefs : MonoBehaviour {
	
	// Use this for initialization
	public virtual void  Start (){
	}
}
