/*
 * Opens an external page when touch is received, choosing by the first true page flag. The rate
 * and more-games pages also need a store flag, checked in the order Google Play, App Store,
 * Amazon.
 */
using UnityEngine;

[System.Serializable]
public class facebook : MonoBehaviour {


	
	public bool thisIsFacebook;
	public bool thisIsMoreGames;
	public bool thisIsWelraRia;
	public bool thisIsRateUs;
	public bool thisIsPrivacyPolicy;
	public bool GooglePlay;
	public bool iOS;
	public bool Amazon;

	/// <summary>
	/// back_DeviceButton sends touch as a message to its own object, so the back key reaches this
	/// method when both scripts share an object.
	/// </summary>
	public virtual void touch () {

		// With no store flag set, the rate and more-games branches open nothing.
		if (thisIsRateUs) {

			if(GooglePlay)
				Application.OpenURL ("https://play.google.com/store/apps/details?id=com.WelraRia.TTC");
			else if(iOS)
				Application.OpenURL ("itms-apps://itunes.apple.com/app/idYOUR_APP_ID");
			else if(Amazon)
				Application.OpenURL ("http://www.amazon.com/s/ref=bl_sr_mobile-apps?_encoding=UTF8&field-brandtextbin=WelraRia&node=2350149011");   

		} else if (thisIsFacebook) {

			Application.OpenURL ("https://www.facebook.com/WelraRia");

		}else if (thisIsWelraRia) {

			Application.OpenURL ("http://www.welraria.example");

		}else if (thisIsMoreGames) {

			if(GooglePlay)
				Application.OpenURL ("https://play.google.com/store/apps/developer?id=WelraRia");
			else if(iOS)
				Application.OpenURL ("itms-apps://itunes.apple.com/us/artist/example-developer/idYOUR_DEVELOPER_ID");
			else if(Amazon)
				Application.OpenURL ("http://www.amazon.com/s/ref=bl_sr_mobile-apps?_encoding=UTF8&field-brandtextbin=WelraRia&node=2350149011");   

		}else if (thisIsPrivacyPolicy) {
			
			Application.OpenURL ("http://www.welraria.example/privacypolicy.htm");

		}

	}


}
