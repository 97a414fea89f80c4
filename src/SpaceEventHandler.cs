using UnityEngine;

/// <summary>
/// Holds the Score label in a static field, set when this object starts.
/// </summary>
public class SpaceEventHandler : MonoBehaviour {	
	private static GameObject scoreGUI;
	
	void Start(){
		//scoreGUI init
		scoreGUI = GameObject.Find("Score");
	}
	
	//brief: This function updates the guiText
	//input: int score
	//purpose: simplifies method of updating score
	//output: void
	public static void updateScore(int points){
		int score = int.Parse(scoreGUI.guiText.text);
		score+=points;
		// A plain number, as the int.Parse calls on this label elsewhere read it.
		scoreGUI.guiText.text = "" + score;
	}
}
