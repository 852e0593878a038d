/*
 * Store button that, on touch, asks the IAP_UNITY object to buy its productName. On start it marks
 * itself unavailable when the stored flag for its product is already 1: U61 or U71 for the two
 * named products.
 */
using UnityEngine;

[System.Serializable]
public class onClick_BankButton : MonoBehaviour
{
	public string productName;
	private GameObject managersUI;
	
	///////////////////////////////////////////////////
	//						START					 //
	///////////////////////////////////////////////////

	public virtual void Start ()
	{
		managersUI = GameObject.Find("Managers_UI");
		
		if(productName == "com.welraria.ttc.speed5x_" && EncryptedPlayerPrefs.GetInt("U61") == 1){
			SendMessage("setFlagIsUnavailable", true);
		}else
		if(productName == "com.welraria.ttc.upgradeall_" && EncryptedPlayerPrefs.GetInt("U71") == 1){
			SendMessage("setFlagIsUnavailable", true);
		}	
	}
	
	///////////////////////////////////////////////////
	//						TOUCH					 //
	///////////////////////////////////////////////////

	public virtual void touch () 
	{
		// This only forwards the product string; whatever answers BuyProductID on IAP_UNITY
		// handles the purchase.
		GameObject.Find("IAP_UNITY").SendMessage("BuyProductID", productName);
	}
}
