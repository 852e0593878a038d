using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[System.Serializable]
public class revMob : MonoBehaviour {
	public virtual void Main() {}
}
