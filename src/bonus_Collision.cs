/*
 * A collectible bonus. When a car-tagged collider enters it, it notifies Managers, spawns a tilted
 * coin and hides itself. Otherwise it hides itself after a timeout. OnEnable resets both flags and
 * starts startDisappearing, which in turn starts the 10 s setFlagMakeInactive timer.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class bonus_Collision : MonoBehaviour {

	public GameObject shadow;
	public GameObject zedCoin;

	private GameObject managers;

	private bool bonusIsCollected;
	private bool flagMakeInactive;

	public virtual void OnEnable () {
		managers = GameObject.Find("Managers");
		shadow.SetActive(true);
		bonusIsCollected = false;
		flagMakeInactive = false;
		this.StartCoroutine(startDisappearing());
	}
	
	public virtual void Update () {
	}
	
	public virtual IEnumerator OnTriggerEnter ( Collider other  ) {
		if (other.tag == "car") {
			managers.SendMessage("giveBonus",gameObject.name);
			managers.SendMessage("playCoinSound");
			GameObject _coin = Instantiate(zedCoin,transform.position,Quaternion.identity);
			Vector3 coinAngles = _coin.transform.eulerAngles;
			// Tilts the spawned coin to 40 degrees about x and keeps its other angles.
			coinAngles.x = 40;
			_coin.transform.eulerAngles = coinAngles;
			bonusIsCollected = true;
			flagMakeInactive = false;
			yield return null;
			shadow.SetActive(false);
			gameObject.SetActive(false);
		}
	}

	public virtual IEnumerator startDisappearing () {
		this.StartCoroutine(setFlagMakeInactive());
		// An uncollected bonus vanishes about 10 s after enable, because the 10 s timer started
		// alongside this 5 s wait.
		yield return new WaitForSeconds(5f);
		while (!bonusIsCollected && !flagMakeInactive) yield return null;
		if (!bonusIsCollected) {
			shadow.SetActive(false);
			gameObject.SetActive(false);
		}
	}
	
	public virtual IEnumerator setFlagMakeInactive () {
		yield return new WaitForSeconds(10f);
		flagMakeInactive = true;
	}
}
