using UnityEngine;

public class q10check : MonoBehaviour {

	public float size2; //wideness

	public Transform move1;
	public Transform move2;
	public Transform move3;
	public Transform move4;

	public Vector3 position1; //chose positions for level
	public Vector3 position2;
	public Vector3 position3;
	public Vector3 position4;

	public Vector3 mode1_scale = new Vector3(1,0.7f,1);
	public Vector3 mode2_scale = new Vector3(1,0.7f,1);
	public Vector3 mode3_scale = new Vector3(1,1,1);
	public Vector3 mode4_scale = new Vector3(1,1,1);

	public bool movecam = false; //should we move the camera?
	public Vector3 camposition; //where the camera should be

	public bool force = false; //force the executation
	
	void Awake () {
		// A square screen, or force, switches to the alternate layout and zoom.
		if (Screen.width == Screen.height || force) { //if on ipad or forced
						Camera.main.orthographicSize = size2; //zoom in

			// Each move target is optional; unassigned ones are skipped.
			if(move1) {
				move1.transform.position = position1;
				move1.transform.localScale = mode1_scale;}
			if(move2){
				move2.transform.position = position2;
				move2.transform.localScale = mode2_scale;}
			if(move3){
				move3.transform.position = position3;
				move3.transform.localScale = mode3_scale;}
			if(move4){
				move4.transform.position = position4;
				move4.transform.localScale = mode4_scale;}
			if (movecam == true) {//move camera
				transform.position = camposition;
			}
		}
	}
}
