/*
 * Touch handler for the music credit that opens a fixed web address through Application.OpenURL;
 * it keeps no state.
 */
using UnityEngine;

[System.Serializable]
public class onClick_MusicBy : MonoBehaviour
{
	///////////////////////////////////////////////////
	//						START					 //
	///////////////////////////////////////////////////

	public virtual void Start ()
	{
	}
	
	///////////////////////////////////////////////////
	//						TOUCH					 //
	///////////////////////////////////////////////////

	public virtual void touch () 
	{
		Application.OpenURL("https://soundcloud.com/free-music-house/extan-sunshine-drum-and-bass-royalty-free-music-fmh-promotion");	
	}
}
