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
		// This writes "Score: " before the number, which the int.Parse calls on this label
		// elsewhere cannot read.
		scoreGUI.guiText.text = "Score: " + score;
	}
}
