/*
 * On a splash-screen touch with tryNow set, this sets DAS_VISITED, opens the store page and loads
 * sSTART after half a second; otherwise it loads sSTART at once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class on_Splash : MonoBehaviour {

	public bool tryNow, later;

	public void touch (){

		if(tryNow){
			PlayerPrefs.SetInt("DAS_VISITED", 1);
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.welraria.driftandsmash");
            StartCoroutine(loadStart());
			
		}else{
			SceneManager.LoadScene("sSTART");
		}

	}

	IEnumerator loadStart(){
		yield return new WaitForSeconds(0.5f);
		SceneManager.LoadScene("sSTART");
	}

}
