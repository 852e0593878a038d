/*
 * A touch button that pays ZEDS or forwards a request for offers or a video. Start picks the
 * camera and, for the three one-time rewards, dims and locks the button when its FREEZEDS key is
 * 0. Update follows the first touch and sends touch to this object when a press that began on its
 * collider is held still, lifted or cancelled. touch pays the reward or forwards the request, then
 * has Managers_UI redraw the score. showNoVideoDialog fades out a clone of noVideoTexture.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class onClick_FreeZedButton : MonoBehaviour
{
	public bool thisIsVideo1;
	public bool thisIsOffers;
	public bool thisIsVideo2;
	public bool thisIsMoreGames;
	public bool thisIsFacebook;
	public bool thisIsRateUs;
	
	public bool GooglePlay;
	public bool iOS;
	public bool Amazon;
		
	/// <summary>
	/// Set when the reward's key is 0 at Start or once the reward is claimed. After that, Update
	/// ignores touches and touch exits at once for the three rewards.
	/// </summary>
	private bool flagIsUnavailable;
	private GameObject managersUI;
	
	public Camera cam;
	public bool setCamGUI;
	/// <summary>
	/// True only between a touch that began on this collider and its release or its move off the
	/// collider, so a press begun elsewhere never fires.
	/// </summary>
	private bool flagBeganOnThisTexture;
	private Vector3 cursorPosition;
	
	public GameObject noVideoTexture;
	
	///////////////////////////////////////////////////
	//						START					 //
	///////////////////////////////////////////////////

	public virtual void Start ()
	{
		// An assigned cam is kept even when setCamGUI is set. Only a missing one is filled, from
		// the main camera or from the object named CameraGUI.
		if(cam == null && !setCamGUI)
			cam = Camera.main;
		else
		if(cam == null && setCamGUI)
			cam = GameObject.Find("CameraGUI").GetComponent<Camera>();
		
		managersUI = GameObject.Find("Managers_UI");
		
		// A key of 0 marks the reward as taken, which is what touch writes after a claim. The
		// button then shows at alpha 0.2 and stays locked.
		if(thisIsMoreGames && EncryptedPlayerPrefs.GetInt("FREEZEDS_4") == 0){
			flagIsUnavailable = true;
			float _alpha = 0.2f;
			GetComponent<SpriteRenderer>().color = new Color(GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b, _alpha);
		}else
		if(thisIsFacebook && EncryptedPlayerPrefs.GetInt("FREEZEDS_5") == 0){
			flagIsUnavailable = true;
			float _alpha = 0.2f;
			GetComponent<SpriteRenderer>().color = new Color(GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b, _alpha);
		}else
		if(thisIsRateUs && EncryptedPlayerPrefs.GetInt("FREEZEDS_6") == 0){
			flagIsUnavailable = true;
			float _alpha = 0.2f;
			GetComponent<SpriteRenderer>().color = new Color(GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b, _alpha);
		}	
	}

	///////////////////////////////////////////////////
	//						UPDATE					 //
	///////////////////////////////////////////////////

	public virtual void Update () {
	
		if(flagIsUnavailable)
			return;
		
		if(Input.touchCount > 0){
			Touch _touch = Input.touches[0];
			// Only the first touch counts. The screen point goes in with z 0 and the world z is
			// dropped, so the hit test runs in x and y only.
			Vector2 _touchPos = cam.ScreenToWorldPoint(_touch.position);
			Vector2 _touchPosition = new Vector2(_touchPos.x, _touchPos.y);
		
			// OverlapPoint returns one collider at the point, and the press counts only when that
			// collider is this object's own. The sprite is grey while the press is held.
			if(_touch.phase == TouchPhase.Began && GetComponent<Collider2D>() == Physics2D.OverlapPoint(_touchPosition)){
				flagBeganOnThisTexture = true;
				GetComponent<SpriteRenderer>().color = Color.gray;
			}else
			if(_touch.phase == TouchPhase.Moved && GetComponent<Collider2D>() != Physics2D.OverlapPoint(_touchPosition) && flagBeganOnThisTexture){
				flagBeganOnThisTexture = false;	
				GetComponent<SpriteRenderer>().color = Color.white;
			}else
			if((_touch.phase == TouchPhase.Stationary || _touch.phase == TouchPhase.Ended) && flagBeganOnThisTexture){
				flagBeganOnThisTexture = false;
				gameObject.SendMessage("touch");	
				GetComponent<SpriteRenderer>().color = Color.white;
			}else
			if(_touch.phase == TouchPhase.Canceled && flagBeganOnThisTexture){
				flagBeganOnThisTexture = false;
				gameObject.SendMessage("touch");
				GetComponent<SpriteRenderer>().color = Color.white;
			}
		}
	}

	///////////////////////////////////////////////////
	//						TOUCH					 //
	///////////////////////////////////////////////////

	public virtual IEnumerator touch () 
	{	
		if(thisIsRateUs)
		{
			// Together with the flag set just below, this pays each reward once. The flag is set
			// before the first wait, so a touch during that wait is refused too.
			if(flagIsUnavailable)
				yield break;
		
			flagIsUnavailable = true;
			// Rate us pays 50 ZEDS, Facebook 30 and more games 20. Writing 0 to the key keeps the
			// button locked the next time Start runs.
			EncryptedPlayerPrefs.SetInt("ZEDS", EncryptedPlayerPrefs.GetInt("ZEDS") + 50);
			EncryptedPlayerPrefs.SetInt("FREEZEDS_6", 0);
			
			// The platform flags are checked in order, so only the first true one opens a page.
			// With none set, the reward is still paid and nothing opens.
			if(GooglePlay)
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.TTC");
			else if(iOS)
				Application.OpenURL("itms://itunes.com/apps/TruckTrafficControl");
			else if(Amazon)
				Application.OpenURL("http://www.amazon.com/s/ref=bl_sr_mobile-apps?_encoding=UTF8&field-brandtextbin=ExampleStudio&node=2350149011");
			
			// After half a second the sprite dims to alpha 0.2, the same look Start gives a used
			// reward.
			yield return new WaitForSeconds(0.5f);
			float _alpha = 0.2f;
			GetComponent<SpriteRenderer>().color = new Color(GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b, _alpha);
		}else	
		if(thisIsFacebook)
		{
			if(flagIsUnavailable)
				yield break;
			
			flagIsUnavailable = true;
			EncryptedPlayerPrefs.SetInt("ZEDS", EncryptedPlayerPrefs.GetInt("ZEDS") + 30);
			EncryptedPlayerPrefs.SetInt("FREEZEDS_5", 0);
			
			Application.OpenURL("https://www.facebook.com/pages/ExampleStudio/100000000000000");
			
			yield return new WaitForSeconds(0.5f);
			float _alpha = 0.2f;
			GetComponent<SpriteRenderer>().color = new Color(GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b, _alpha);
		}else
		if(thisIsMoreGames)
		{
			if(flagIsUnavailable)
				yield break;
			
			flagIsUnavailable = true;
			EncryptedPlayerPrefs.SetInt("ZEDS", EncryptedPlayerPrefs.GetInt("ZEDS") + 20);
			EncryptedPlayerPrefs.SetInt("FREEZEDS_4", 0);
			
			if(GooglePlay)
				Application.OpenURL("https://play.google.com/store/apps/developer?id=ExampleStudio");
			else if(iOS)
				Application.OpenURL("https://itunes.apple.com/us/artist/example-developer/id100000000?l=en");
			else if(Amazon)
				Application.OpenURL("http://www.amazon.com/s/ref=bl_sr_mobile-apps?_encoding=UTF8&field-brandtextbin=ExampleStudio&node=2350149011");
			
			yield return new WaitForSeconds(0.5f);
			float _alpha = 0.2f;
			GetComponent<SpriteRenderer>().color = new Color(GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b, _alpha);
		}else
		if(thisIsOffers)
			managersUI.SendMessage("showTapJoyOffers");
		else
		if(thisIsVideo1 || thisIsVideo2)
			GameObject.Find("MyAds").SendMessage("ShowRewardedVideo");
		
		// Every branch that does not exit early waits here. After a reward, the score redraws 1.5
		// s after the touch: 0.5 s before the dimming plus this 1 s.
		yield return new WaitForSeconds(1);
		managersUI.SendMessage("drawScore");
	}

	/// <summary>
	/// Each call makes a fresh clone, so repeated calls stack dialogs, and each one fades on its
	/// own.
	/// </summary>
	public virtual void showNoVideoDialog () 
	{		
		GameObject _clone = Instantiate(noVideoTexture) as GameObject;
		StartCoroutine(fadeAndDestroyTexture(_clone));
	}

	public virtual IEnumerator fadeAndDestroyTexture(GameObject _obj){
		SpriteRenderer _dialog = (SpriteRenderer)_obj.GetComponent(typeof(SpriteRenderer));
		float 	_alpha = 1; 
		// Alpha falls by 0.5 per second of frame time, so the fade takes about 2 s. The last step
		// may push it below 0 before the clone is destroyed.
		while(_alpha > 0){			
			_alpha -= Time.deltaTime*0.5f;			
			_dialog.color = new Color(_dialog.color.r, _dialog.color.g, _dialog.color.b, _alpha);
			yield return null; 	// pause for a frame
		}		
		
		Destroy(_obj);
	}
	
}
