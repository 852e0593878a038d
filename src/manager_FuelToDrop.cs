/*
 * Lights a number of drop sprites based on the saved FUEL value and lets the last lit drop fall
 * and fade out. It then sends showLoading and loads scene s1, or s1_small when either screen
 * dimension is under 768 pixels. The saved ZEDS value is drawn as the score at start.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class manager_FuelToDrop : MonoBehaviour {
	public GameObject[] drops;
	public GameObject scoreSprite;
	private int score;
	
	private bool loadSmallScene;
	
	void Start () {
		if(Screen.height < 768 || Screen.width < 768)
		loadSmallScene = true;
		
		drawScore();
		
		// The count is floor(FUEL) + 1, capped at 8. Because i is incremented before use, drops[1]
		// through drops[count] are activated, drops[0] is never lit by the loop, and i ends equal
		// to count, so the array needs count + 1 entries. For example, FUEL 2.7 lights drops 1 to
		// 3, and drops[3] falls.
		int _indexForFuel = (int)Mathf.Floor(EncryptedPlayerPrefs.GetFloat("FUEL"));
		_indexForFuel++;
		
		if(_indexForFuel > 8)
		_indexForFuel = 8;
		
		int i;
		for(i = 0; i < _indexForFuel; )
		{
			i++;
			drops[i].SetActive(true);
		}
			
		drops[i].GetComponent<Rigidbody2D>().gravityScale = 0.7f;
		
		StartCoroutine(dropFadeOut(i));

	}
	
	public IEnumerator dropFadeOut(int _i){		
		float _delta = 1;
		
		// Alpha and _delta fall at the same rate of 0.5 per second, so the fade takes about two
		// seconds before the scene loads.
		while(_delta > 0){
			
			Color _dColor = drops[_i].GetComponent<SpriteRenderer>().color;
			_dColor.a = drops[_i].GetComponent<SpriteRenderer>().color.a - Time.deltaTime * 0.5f;
			drops[_i].GetComponent<SpriteRenderer>().color = _dColor;			
			
			yield return null;
			_delta -= Time.deltaTime * 0.5f;
			
		}		
		
		gameObject.SendMessage("showLoading");
		if(loadSmallScene)
		Application.LoadLevel("s1_small");
		else
		Application.LoadLevel("s1");
		
	}
	
	public void drawScore(){		
		score = EncryptedPlayerPrefs.GetInt("ZEDS");	
		scoreSprite.SendMessage("drawSpriteDigits", score.ToString());
	}
}
