using Boo.Lang.Runtime;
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
		managers = (GameObject) GameObject.Find("Managers");
		shadow.SetActive(true);
		bonusIsCollected = false;
		flagMakeInactive = false;
		this.StartCoroutine(startDisappearing());
	}
	
	public virtual void Update () {
	}
	
	public virtual IEnumerator OnTriggerEnter ( Collider other  ) {
		if (((Component) other).tag == "car") {
			managers.SendMessage("giveBonus",((Object) ((Component) this).gameObject).name);
			managers.SendMessage("playCoinSound");
			GameObject _coin = ((GameObject) UnityEngine.MonoBehaviour.Instantiate(zedCoin,((Component) this).transform.position,Quaternion.identity));
			int x;
			int a = x = 40;
			Vector3 y;
			Vector3 w = y = _coin.transform.eulerAngles;
			float z;
			w.x = z = a;
			Vector3 _;
			_coin.transform.eulerAngles = _ = w;
			bonusIsCollected = true;
			flagMakeInactive = false;
			yield return (Coroutine) null;
			shadow.SetActive(false);
			((Component) this).gameObject.SetActive(false);
		}
	}

	public virtual IEnumerator startDisappearing () {
		this.StartCoroutine(setFlagMakeInactive());
		yield return new WaitForSeconds(5f);
		while (!bonusIsCollected && !flagMakeInactive) yield return null;
		if (!bonusIsCollected) {
			shadow.SetActive(false);
			((Component) this).gameObject.SetActive(false);
		}
	}
	
	public virtual IEnumerator setFlagMakeInactive () {
		yield return new WaitForSeconds(10f);
		flagMakeInactive = true;
	}
	
	public virtual void Main () {}
}
