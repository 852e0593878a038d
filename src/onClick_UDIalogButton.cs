/*
 * Buys one step of an upgrade named by the string upgradeNum, whose first character picks the
 * dialog to redraw. The key U plus upgradeNum holds the level, UZ plus upgradeNum holds its price,
 * and ZEDS holds the currency. A purchase adds valueToAdd to the level, raises the price by 10 and
 * subtracts the old price. When the level equals maxValue, the button locks and shows maxSprite.
 * When the price is more than the player has, the button locks and the sBank scene loads.
 */
using UnityEngine;

[System.Serializable]
public class onClick_UDIalogButton : MonoBehaviour
{


    // Public
    public string upgradeNum;
    public int valueToAdd;
    public int maxValue;
    public GameObject maxSprite;
    // Private
    private GameObject managersUI;
    private int cost;
    private int dialogNum;
    private bool buttonIsNotActive;

    public virtual void Start() {
        managersUI = GameObject.Find("Managers_UI");

        // For upgradeNum "51" this gives dialog 5, so the redraw message becomes redrawUPGR5.
        dialogNum = int.Parse(upgradeNum.Substring(0, 1));

        if (EncryptedPlayerPrefs.GetInt("U" + upgradeNum) == maxValue) {
            buttonIsNotActive = true;
            maxSprite.SetActive(true);
        }
    }

    public virtual void touch() {
        if (buttonIsNotActive) return;

        // Cost
        cost = EncryptedPlayerPrefs.GetInt("UZ" + upgradeNum);

        if (cost > EncryptedPlayerPrefs.GetInt("ZEDS")) {
            buttonIsNotActive = true;
            if (GameObject.Find("Managers_UI"))
                GameObject.Find("Managers_UI").SendMessage("showLoading");

            Application.LoadLevel("sBank");

        } else {
            EncryptedPlayerPrefs.SetInt("U" + upgradeNum, EncryptedPlayerPrefs.GetInt("U" + upgradeNum) + valueToAdd);
            EncryptedPlayerPrefs.SetInt("UZ" + upgradeNum, EncryptedPlayerPrefs.GetInt("UZ" + upgradeNum) + 10); // Cost. 

            EncryptedPlayerPrefs.SetInt("ZEDS", EncryptedPlayerPrefs.GetInt("ZEDS") - cost); // Restar Zee's.

            managersUI.SendMessage("redrawUPGR" + dialogNum);
            managersUI.SendMessage("drawScore");

            // Buying the fuel upgrade refills FUEL to 8 and sets its price back to 10.
            if (upgradeNum == "51") { // FUEL
                EncryptedPlayerPrefs.SetFloat("FUEL", 8);
                EncryptedPlayerPrefs.SetInt("UZ51", 10);
                print("set FUEL to: " + EncryptedPlayerPrefs.GetFloat("FUEL"));
                GameObject.Find("Fuel_Progress").SendMessage("setProgressSprite");
            }

            if (EncryptedPlayerPrefs.GetInt("U" + upgradeNum) == maxValue) {
                buttonIsNotActive = true;
                maxSprite.SetActive(true);
            }
        }
    }

}
