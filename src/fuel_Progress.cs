/*
 * Shows the fuel sprite whose index is the stored FUEL rounded down, so progresses needs an entry
 * for every whole fuel value that can be stored.
 */
using UnityEngine;
using System;

[System.Serializable]
public class fuel_Progress : MonoBehaviour {


	
	public Sprite[] progresses;

	public virtual void Start () {
	
	}
	
	public virtual void setProgressSprite () {

		(GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).sprite = progresses[(int)Mathf.Floor(EncryptedPlayerPrefs.GetFloat("FUEL"))];



	}

}
