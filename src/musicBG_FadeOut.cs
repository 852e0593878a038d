/*
 * Fades out the audio on its own object by 0.3 volume per second and destroys the object once the
 * volume reaches 0; from full volume this takes about 3.3 seconds.
 */
using UnityEngine;

[System.Serializable]
public class musicBG_FadeOut : MonoBehaviour
{
	///////////////////////////////////////////////////
	//						START					 //
	///////////////////////////////////////////////////
	
	public virtual void Start () 
	{
	}
	
	///////////////////////////////////////////////////
	//						UPDATE					 //
	///////////////////////////////////////////////////
	
	public virtual void Update () 
	{
		if(GetComponent<AudioSource>().volume > 0)
   			GetComponent<AudioSource>().volume -= Time.deltaTime*0.3f;
		 else
			Destroy(gameObject);
	}
}
