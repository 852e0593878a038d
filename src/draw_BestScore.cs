/*
 * At Start, sends the stored BEST_SCORE as text to drawSpriteDigits on this object, which draws
 * it.
 */
using UnityEngine;

[System.Serializable]
public class draw_BestScore : MonoBehaviour {


	
	// Use this for initialization
	public virtual void Start () {
	
		SendMessage ("drawSpriteDigits" , EncryptedPlayerPrefs.GetInt("BEST_SCORE").ToString());

	}

	// Update is called once per frame
	public virtual void Update () {
	
	}

}
