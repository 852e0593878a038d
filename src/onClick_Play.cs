/*
 * Handles two play buttons. START shows a loading overlay when Managers_START exists, then loads
 * sUpgrades. The upgrades button spends one FUEL and loads sFuelDrop.
 */
using UnityEngine;

[System.Serializable]
public class onClick_Play : MonoBehaviour
{


    // Public
    public bool thisIsSTART;
    public bool thisIsUpgrades;
    GameObject managersUI;

    public virtual void Start() {
        managersUI = GameObject.Find("Managers_UI");
    }

    public virtual void touch() {
        if (thisIsSTART) {
            if (GameObject.Find("Managers_START"))
                GameObject.Find("Managers_START").SendMessage("showLoading");

            Application.LoadLevel("sUpgrades");
        }

        else if (thisIsUpgrades)
            if(EncryptedPlayerPrefs.GetFloat("FUEL") < 1) managersUI.SendMessage("showDialog", 5); // No fuel 

            else {

                EncryptedPlayerPrefs.SetFloat("FUEL", EncryptedPlayerPrefs.GetFloat("FUEL") - 1); // -1 fuel
                print("FUEL: " + EncryptedPlayerPrefs.GetFloat("FUEL"));

                EncryptedPlayerPrefs.SetInt("U51", 0); // LEVEL 51 Bonus Fuel meter
                // This counter uses plain PlayerPrefs, unlike the encrypted keys above.
                PlayerPrefs.SetInt("FUEL_USED_N_TIMES", PlayerPrefs.GetInt("FUEL_USED_N_TIMES") + 1);

                Application.LoadLevel("sFuelDrop");

            }// fuel
    }

}
