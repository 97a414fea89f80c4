using UnityEngine;
using System.Collections.Generic;

public class GetSomeGui : MonoBehaviour {

	public float numFields = 5;  //number of games to be displayed
	public List<string> gameNames = new List<string>(); //names of the games
	public List<string> sceneNames = new List<string>(); //scenes to be loaded

	// Use this for initialization
	void Start () {
	
	}
	
	//Displays the list of games
	void OnGUI () {
		float leftX = 	Screen.width*0.3f;
		float boxWidth = Screen.width*0.4f;
		float startY = 	Screen.height/4f;
		// Height is split into numFields + 2 slots so the box title and margins fit; e.g. 5 fields
		// on 700 px give 50 px rows.
		float labelHeight = Screen.height/2f/(numFields+2);
		float padding = labelHeight*0.1f;
		
		GUI.Box (new Rect (Screen.width*0.29f, startY, Screen.width*0.42f, Screen.height/2f-labelHeight/2f), "Games");
		// gameNames and sceneNames need at least numFields entries or indexing throws.
		for(int i=0; i<numFields; i++) {
			if (GUI.Button(new Rect(leftX, startY+labelHeight*(i+1)+padding, boxWidth, labelHeight-padding), gameNames[i])) {
				// The scene name "Quit" is a reserved entry that exits instead of loading.
				if (sceneNames[i]!="Quit")
					Application.LoadLevel(sceneNames[i]);
				else
					Application.Quit();
			}
		}
	}
}
