/*
 * Awards and shows the zed bonus for the newest rank. On start it finds the last consecutive
 * achievement flag, adds the matching bonus to the ZEDS balance and draws it. It then floats its
 * parent upward while fading it at a growing rate, and destroys the parent after 2 seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class newRankAchieved : MonoBehaviour
{
	public int[] zedBonuses;
	private GameObject 	managers;
	private float 		exp;
	private GameObject 	parent;
	
	///////////////////////////////////////////////////
	//						CONSTRUCTOR				 //
	///////////////////////////////////////////////////

	public newRankAchieved(){
		// The fade rate starts at 0.1 per second. Update multiplies it by (1 + deltaTime) each
		// frame, so it grows about e-fold per second.
		exp = 0.1f;
	}
	
	///////////////////////////////////////////////////
	//						START					 //
	///////////////////////////////////////////////////
	
	public IEnumerator Start () 
	{
		managers = GameObject.Find("Managers");
		parent = transform.parent.gameObject;
		
		// Counts consecutive ACHIEVEMENTn flags equal to 1 from 0, capped at 16; the decrement
		// then picks the last set one. For example, with flags 0 to 2 set, _i reaches 3 and then
		// becomes 2, so zedBonuses[2] is used.
		int _i = 0;
		while(EncryptedPlayerPrefs.GetInt("ACHIEVEMENT" + _i) == 1)
		{
			_i++;
			if(_i == 16)
				break;
		}
		_i--;
		SendMessage("drawSpriteDigits", zedBonuses[_i].ToString()); 
		// The bonus is stored at once, before the 2 second display ends.
		EncryptedPlayerPrefs.SetInt("ZEDS", EncryptedPlayerPrefs.GetInt("ZEDS") + zedBonuses[_i]);
		
		
		yield return new WaitForSeconds(2);
		Destroy(parent);
	}
	
	///////////////////////////////////////////////////
	//						UPDATE					 //
	///////////////////////////////////////////////////
	
	public void Update () 
	{
		parent.transform.position = new Vector3(parent.transform.position.x, parent.transform.position.y + Time.deltaTime*3, parent.transform.position.z);
		parent.GetComponent<SpriteRenderer>().color = new Color(parent.GetComponent<SpriteRenderer>().color.r, parent.GetComponent<SpriteRenderer>().color.g, parent.GetComponent<SpriteRenderer>().color.b, parent.GetComponent<SpriteRenderer>().color.a - Time.deltaTime*exp);
		exp += Time.deltaTime*exp;
	}
}
