/*
 * Saves the audio time each frame in a static field so that a new instance resumes playback there.
 */
using UnityEngine;

public class dontdestroyonload : MonoBehaviour {
	public static float audiovalue=0;
	void Awake()
	{
		gameObject.audio.time=audiovalue;
	}
	void Update()
	{
		audiovalue=gameObject.audio.time;
		
	}
	
}
