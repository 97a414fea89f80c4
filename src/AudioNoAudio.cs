/*
 * A sprite button that mutes or unmutes the AudioSource on maudio and saves the choice under the
 * "audio" PlayerPrefs key, where 1 means muted. Awake restores the muted sprite and stops the
 * music when premuto is set or the saved value is 1.
 */
using UnityEngine;
using System.Collections;

public class AudioNoAudio : MonoBehaviour {
	public int leveldone;
	public string nextlevel = "";
	public Sprite normal;
	public Sprite pressed;
	public GameObject maudio;
	public bool premuto;
	public bool impausebutton;
	private bool timeout = true;

	// Use this for initialization
	void Awake () {
		if (premuto || PlayerPrefs.GetInt("audio")==1)
		{
			gameObject.GetComponent<SpriteRenderer>().sprite = pressed ;
			maudio.audio.Stop();
			
			premuto = true;
		}
	}
	void OnMouseEnter() {
		if (gameObject.GetComponent<SpriteRenderer>().color == Color.white)
		{
		}
		}
	
	void OnMouseOver() { 
		// OnMouseOver runs every frame while the button is held; timeout stays false until Wait
		// runs, so holding toggles at most once per half second.
		if (Input.GetMouseButton(0) && timeout )
		{
			timeout = false;
			
			if (premuto == false)
			{
				gameObject.GetComponent<SpriteRenderer>().sprite = pressed ;
				maudio.audio.Stop();
				
				premuto = true;
				PlayerPrefs.SetInt("audio",1);
				
			}
			else{
				
				audio.Play();
				gameObject.GetComponent<SpriteRenderer>().sprite = normal ;
				maudio.audio.Play();
				
				premuto = false;
				PlayerPrefs.SetInt("audio",0);
			}
			
			StartCoroutine(Wait());
		}
	}
	
	IEnumerator Wait()
	{
		yield return new WaitForSeconds(0.5f);
		timeout = true;
	}
}
