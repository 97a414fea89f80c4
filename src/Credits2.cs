	/*
	 * Types credit lines onto a TextMesh one character at a time while a keyboard sound plays.
	 * Update runs each line through a cycle: handle a colour prefix, call Typed until the whole
	 * line shows, then hold it for timeDelay with a blinking underscore cursor before moving to
	 * the next line. startTime is shared, and Typed resets it after each character, so the hold is
	 * timed from the last character typed.
	 */
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using System.Linq;

public class Credits2 : MonoBehaviour {
	public GameObject text; //the game object of the text
	public List<string> creds = new List<string>(); //the list of lines
	public AudioSource keyboard;
	private TextMesh t;
	private float startTime;
	private int index;
	public float timeDelay;
	private bool typed;
	private int strIndex;
	private float flickerTime;

	// Use this for initialization
	void Start () {
		t = (TextMesh)text.GetComponent (typeof(TextMesh));
		t.text = creds [0];
		startTime = Time.time;
		typed = false;
		strIndex = 0;
		flickerTime = Time.time;
		timeDelay = 2.2f;
	}
	
	// Update is called once per frame
	void Update () {
		if(!typed && index < creds.Count) {
			// A leading '^' makes the text red with a 1.5 s hold, and a leading '%' makes it white
			// with 2.2 s. The marker is removed from the list entry itself, so it is handled only
			// once.
			if(creds[index].Length > 0 && creds[index][0]=='^') {
				t.color = Color.red;
				creds[index] = creds[index].Remove(0,1);
				timeDelay = 1.5f;
			}
			if(creds[index].Length > 0 && creds[index][0]=='%') {
				t.color = Color.white;
				creds[index] = creds[index].Remove(0,1);
				timeDelay = 2.2f;
			}
			typed = Typed(creds[index]);
		}
		//Stops music after it is done
		if (typed) {
			keyboard.audio.Stop();
		}

		if(index < creds.Count && Time.time-startTime > timeDelay && typed) {
			typed = false;
			t.text = "_";
			index++;
			startTime = Time.time;
		}

		//blinking cursor effect
		if(Time.time-flickerTime>0.3f && typed) {
			if(t.text.Length > 0 && t.text[t.text.Length-1]=='_') {
				t.text = t.text.Trim(new Char[] {'_'});

			} else {
				t.text += "_";
			}
			flickerTime = Time.time;
		}

		if (Input.GetKeyDown("q")) {
			Application.LoadLevel("Menu");
		}
	}

	//Makes "typing" effect
	bool Typed(string str) {
		if(!keyboard.audio.isPlaying) {
			keyboard.audio.Play();
		}

		if (strIndex < str.Length) {
						// Every 0.1 s the text is rebuilt from the first strIndex+1 characters
						// plus a cursor. "Hi" takes two steps; the third call resets strIndex for
						// the next line and returns true.
						if (Time.time - startTime > 0.1f) {
								int i = 0;
								t.text = string.Empty;
								while (i <= strIndex) {
										t.text += str [i];
										i++;
								}
								t.text += "_";
								strIndex++;
								startTime = Time.time;
						}
						return false;
				} else {
			strIndex = 0;
						return true;
				}
	}

}
