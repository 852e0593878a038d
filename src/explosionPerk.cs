/*
 * Stops emission on this object's particle system and on each direct child's after 0.2 s, waits 5
 * s more, then destroys the object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class explosionPerk : MonoBehaviour {



	public virtual IEnumerator  fadeOutExplosion () {

		yield return new WaitForSeconds (0.2f);
		
		this.gameObject.GetComponent<ParticleSystem>().Stop();

		
		foreach (Transform _child  in  this.transform){
			
			_child.GetComponent<ParticleSystem>().Stop();
			
		}
		
		yield return new WaitForSeconds (5);
		
		Destroy(gameObject);

	}



	// Update is called once per frame
	public virtual void Update () {

	}
}
