/*
 * Moves this object up and down with the main camera's music: each frame it reads the spectrum and
 * offsets its starting height by the second bin times verso.
 */
using UnityEngine;

public class DanceScript : MonoBehaviour {
	public int samples=128;
	private float[] spectrum;
	public AudioSource dance;
	private Vector3 original;
	public int verso = 1;
	// Use this for initialization
	void Start () {
		spectrum = new float[samples];
		dance = Camera.main.audio;
		original = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
			spectrum = dance.GetSpectrumData(samples, 0, FFTWindow.Rectangular);
						for (int i = 1; i < samples - 1; i++) {
						Vector3 pos = transform.position;
						pos.y = original.y + (spectrum[1]*verso);
						transform.position = pos;
				}
	}
	
	
}
