/*
 * Drives the upgrades, free-zeds, credits and bank menu screens. On start it resets the time scale
 * and reads the zed balance. On the upgrades screen it also reads every upgrade value from
 * EncryptedPlayerPrefs and pushes each one to its display object through SendMessage. Dialogs
 * slide horizontally and the button rows slide vertically, both driven by iTween value tweens that
 * call moveDialog and hideButtons with each interpolated value. showDialog and hideDialog set the
 * shared dialogToMoveNum, and hideDialog relies on the bottom-row height saved by the preceding
 * showDialog.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class manager_Upgrades : MonoBehaviour
{
	/// <summary>
	/// Scene flags set in the Inspector; of these, only thisIsCredits and thisIsUpgrades change
	/// what Start does here.
	/// </summary>
	public bool thisIsUpgrades;
	public bool thisIsFreeZeds;
	public bool thisIsCredits;
	public bool thisIsBank;
	
	/// <summary>
	/// Display objects that receive drawSpriteDigits or drawTime messages; each U/UZ field is
	/// paired with the EncryptedPlayerPrefs key of the same name in the redraw methods.
	/// </summary>
	public GameObject scoreSprite;
	public GameObject U11;
	public GameObject U12;
	public GameObject UZ11;
	public GameObject UZ12;
	public GameObject U21;	
	public GameObject U22;
	public GameObject UZ21;
	public GameObject UZ22;
	public GameObject U31;
	public GameObject U32;
	public GameObject U33;
	public GameObject U34;
	public GameObject UZ31;
	public GameObject UZ32;
	public GameObject UZ33;
	public GameObject UZ34;
	public GameObject U41;
	public GameObject UZ41;
	public GameObject UZ42;
	
	/// <summary>
	/// Last zed balance read by drawScore.
	/// </summary>
	private int	score;
	
	/// <summary>
	/// Dialogs chosen by number 1 to 5 in moveDialog; any other number moves none of them.
	/// </summary>
	public GameObject dialog1;
	public GameObject dialog2;
	public GameObject dialog3;
	public GameObject dialog4;
	public GameObject dialog5;
	
	public GameObject buttonGo;
	public GameObject bottomButtons;
	public GameObject UButtons;
	
	/// <summary>
	/// Set by showDialog and hideDialog and read by moveDialog on every tween update to pick which
	/// dialog to move.
	/// </summary>
	private int dialogToMoveNum;
	/// <summary>
	/// Resting y of bottomButtons captured in showDialog, so hideButtons offsets both bottom rows
	/// from it rather than from 0.
	/// </summary>
	private float bottomButtonsPosY;
	
	public GameObject fuelSprite;
	public GameObject musicBG;
	
	public GameObject DialogYouEarned1Zed;
	
	///////////////////////////////////////////////////
	//						START					 //
	///////////////////////////////////////////////////
	
	public virtual void Start () 
	{		
		// The pause button sets timeScale to 0, so it is reset here to let time-based tweens and
		// coroutines in this scene advance.
		Time.timeScale = 1;
		
		// The credits screen shows no score or upgrades, so setup ends here.
		if(thisIsCredits)
			return;
		
		drawScore();
		
		if(thisIsUpgrades){
			// The music object survives scene loads, so it is created only when none exists; on
			// later visits Find returns the existing one and no duplicate is made.
			if(!GameObject.Find("MUSIC_BG")){
				GameObject _clone;
				_clone = Instantiate(musicBG) as GameObject;		
				_clone.name = "MUSIC_BG";
				DontDestroyOnLoad(_clone);
				// A stored SOUND of 0 means muted, so the new clip is stopped; the default of 1
				// leaves it playing.
				if(PlayerPrefs.GetInt("SOUND",1)==0)
					_clone.GetComponent<AudioSource>().Stop();
			}
		
			redrawUPGR1();
			redrawUPGR2();
			redrawUPGR3();
			redrawUPGR4();
			
			int _i = 0;
			while(EncryptedPlayerPrefs.GetInt("ACHIEVEMENT" + _i) == 1)
			{
				_i++;
				if(_i == 16)
					return;	
			}
		}		
	}
	

	
	///////////////////////////////////////////////////
	//						SHOW DIALOG				 //
	///////////////////////////////////////////////////

	public virtual void showDialog(int _dialogNum)
	{
		// The dialog's x runs from 30 to 0 over 0.75 s with an overshooting ease, while the
		// buttons run from 0 to -20 over 1 s.
		iTween.ValueTo(gameObject, iTween.Hash("from", 30f, "to", 0f, "easetype", "EaseOutBack", "time", 0.75f, "onupdate", "moveDialog"));
		iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", -20f, "time", 1, "onupdate", "hideButtons"));
		dialogToMoveNum = _dialogNum;
		
		// Read while the row is still at rest; hideButtons adds the tween value to it. For
		// example, a resting y of -8 with a value of -20 puts the row at -28.
		bottomButtonsPosY = bottomButtons.transform.position.y;
		
	}
	
	///////////////////////////////////////////////////
	//						HIDE DIALOG				 //
	///////////////////////////////////////////////////
	
	
	public virtual void hideDialog(int _dialogNum)
	{
		// Reverses showDialog: the dialog's x goes from 0 back to 30 over 0.5 s, and the buttons
		// return from -20 to 0, ending at the saved bottom height.
		iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 30f, "easetype", "EaseInBack", "time", 0.5f, "onupdate", "moveDialog"));
		iTween.ValueTo(gameObject, iTween.Hash("from", -20f, "to", 0f, "time", 1, "onupdate", "hideButtons"));	
		dialogToMoveNum = _dialogNum;
	}
	

	///////////////////////////////////////////////////
	//						MOVE DIALOG				 //
	///////////////////////////////////////////////////
		
	public virtual void moveDialog(float _pos) 
	{
		// Only x changes, so each dialog keeps the y and z it was placed at.
		if(dialogToMoveNum == 1)
		{
			Vector3  _v3Pos = dialog1.transform.position;
			_v3Pos.x=_pos;
			dialog1.transform.position=_v3Pos;
		}else if(dialogToMoveNum == 2)
		{
			Vector3  _v3Pos = dialog2.transform.position;
			_v3Pos.x=_pos;
			dialog2.transform.position=_v3Pos;			
		}else if(dialogToMoveNum == 3)
		{
			Vector3  _v3Pos = dialog3.transform.position;
			_v3Pos.x=_pos;
			dialog3.transform.position=_v3Pos;		
		}else if(dialogToMoveNum == 4)
		{
			Vector3  _v3Pos = dialog4.transform.position;
			_v3Pos.x=_pos;
			dialog4.transform.position=_v3Pos;	
		}else if(dialogToMoveNum == 5)
		{
			Vector3  _v3Pos = dialog5.transform.position;
			_v3Pos.x=_pos;
			dialog5.transform.position=_v3Pos;	
		}	
	}
	
	public virtual void hideButtons(float _pos) 
	{	
		// UButtons takes the tween value as its absolute y, so its resting y is 0, while
		// bottomButtons and buttonGo are offset from the saved bottom height.
		Vector3  _v3Pos = UButtons.transform.position;
		_v3Pos.y=_pos;
		UButtons.transform.position=_v3Pos;
		
		Vector3  _v3Pos2 = bottomButtons.transform.position;
		_v3Pos2.y=_pos + bottomButtonsPosY;
		bottomButtons.transform.position=_v3Pos2;
		
		Vector3  _v3Pos3 = buttonGo.transform.position;
		_v3Pos3.y=_pos + bottomButtonsPosY;
		buttonGo.transform.position=_v3Pos3;
	}


	///////////////////////////////////////////////////
	//				REDRAW ALL UPGRADES				 //
	///////////////////////////////////////////////////
	
	
	public virtual void drawScore(){
		// The balance is sent as text so that the receiver draws it digit by digit.
		score = EncryptedPlayerPrefs.GetInt("ZEDS");
		scoreSprite.SendMessage("drawSpriteDigits", score.ToString());
	}
	
	/// <summary>
	/// U11 and both UZ values go out as digit strings, while U12 is sent as a raw int to a drawTime
	/// handler.
	/// </summary>
	public virtual void redrawUPGR1(){
		int _current;
		_current = EncryptedPlayerPrefs.GetInt("U11");
		U11.SendMessage("drawSpriteDigits", _current.ToString()); 
		
		int _max;		
		_max = EncryptedPlayerPrefs.GetInt("U12");	
		U12.SendMessage("drawTime", _max);
		
		_current = EncryptedPlayerPrefs.GetInt("UZ11");
		UZ11.SendMessage("drawSpriteDigits", _current.ToString()); 
		
		_current = EncryptedPlayerPrefs.GetInt("UZ12");
		UZ12.SendMessage("drawSpriteDigits", _current.ToString()); 
	}
	
	
	/// <summary>
	/// Same layout as group 1, using keys U21, U22, UZ21 and UZ22.
	/// </summary>
	public virtual void redrawUPGR2(){
		int _current;
		_current = EncryptedPlayerPrefs.GetInt("U21");
		U21.SendMessage("drawSpriteDigits", _current.ToString()); 
		
		int _max;		
		_max = EncryptedPlayerPrefs.GetInt("U22");		
		U22.SendMessage("drawTime", _max); 
		
		_current = EncryptedPlayerPrefs.GetInt("UZ21");
		UZ21.SendMessage("drawSpriteDigits", _current.ToString()); 
		
		_current = EncryptedPlayerPrefs.GetInt("UZ22");
		UZ22.SendMessage("drawSpriteDigits", _current.ToString()); 
	}
	
	
	/// <summary>
	/// All eight group 3 values are drawn as digits; this group has no drawTime field.
	/// </summary>
	public virtual void redrawUPGR3(){
		int _current;
		_current = EncryptedPlayerPrefs.GetInt("U31");
		U31.SendMessage("drawSpriteDigits", _current.ToString()); 
		
		_current = EncryptedPlayerPrefs.GetInt("U32");
		U32.SendMessage("drawSpriteDigits", _current.ToString()); 
		
		_current = EncryptedPlayerPrefs.GetInt("U33");	
		U33.SendMessage("drawSpriteDigits", _current.ToString());
		
		_current = EncryptedPlayerPrefs.GetInt("U34");		
		U34.SendMessage("drawSpriteDigits", _current.ToString()); 
		
		_current = EncryptedPlayerPrefs.GetInt("UZ31");
		UZ31.SendMessage("drawSpriteDigits", _current.ToString()); 
		
		_current = EncryptedPlayerPrefs.GetInt("UZ32");
		UZ32.SendMessage("drawSpriteDigits", _current.ToString()); 
		
		_current = EncryptedPlayerPrefs.GetInt("UZ33");
		UZ33.SendMessage("drawSpriteDigits", _current.ToString()); 
		
		_current = EncryptedPlayerPrefs.GetInt("UZ34");
		UZ34.SendMessage("drawSpriteDigits", _current.ToString()); 
	}
	
	
	public virtual void redrawUPGR4(){
		int _current;
		_current = EncryptedPlayerPrefs.GetInt("U41");
		U41.SendMessage("drawSpriteDigits", _current.ToString()); 
		
		_current = EncryptedPlayerPrefs.GetInt("UZ41");
		UZ41.SendMessage("drawSpriteDigits", _current.ToString()); 
		
		_current = EncryptedPlayerPrefs.GetInt("UZ42");
		UZ42.SendMessage("drawSpriteDigits", _current.ToString()); 
	}	
	
	public virtual void redrawUPGR5(){
	}	
	

	
	/// <summary>
	/// No value is passed; the fuel display refreshes its progress sprite from its own state.
	/// </summary>
	public virtual void redrawFuel()
	{
		fuelSprite.SendMessage("setProgressSprite");
	}
	
	/// <summary>
	/// A value of 1 plays the persistent music and any other value stops it; this depends on
	/// MUSIC_BG existing, which Start on the upgrades screen ensures.
	/// </summary>
	public virtual void setSOUND(int _onOff){
		if(_onOff == 1){
			GameObject.Find("MUSIC_BG").GetComponent<AudioSource>().Play();
		}else{
			GameObject.Find("MUSIC_BG").GetComponent<AudioSource>().Stop();
		}
	}

	///////////////////////////////////////////////////
	//			SHOW DIALOG YOU EARNED ZED			 //
	///////////////////////////////////////////////////
	
	public virtual IEnumerator showDialogYouEarned1Zed()
	{
		// Runs as a coroutine: it spawns the notice, then each frame lowers its alpha and raises
		// it by 2 units per second, destroying it when the counter reaches 0.
		GameObject _clone = Instantiate(DialogYouEarned1Zed) as GameObject;
		SpriteRenderer _dialog = (SpriteRenderer)_clone.GetComponent(typeof(SpriteRenderer));
		// The counter falls 0.05 per second from 1, so the loop lasts about 20 seconds and the
		// notice rises about 40 units.
		float 	_alpha = 1; 
		while(_alpha > 0){			
			_alpha -= Time.deltaTime*0.05f;			
			_dialog.color = new Color(_dialog.color.r, _dialog.color.g, _dialog.color.b, _dialog.color.a - Time.deltaTime*0.05f);
			_clone.transform.position = new Vector3(_clone.transform.position.x, _clone.transform.position.y + Time.deltaTime*2, _clone.transform.position.z);
			yield return null; 	// pause for a frame
		}		
		
		Destroy(_clone);
	}
}
