using UnityEngine;

public class LevelLauncherScript : MonoBehaviour {
	public int leveldone;
	public string nextlevel = "";
	public GameObject[] stars;
	public GameObject loading_object;

	// Use this for initialization
	void Start () {
	
		// GetInt returns 0 when nothing is saved, which lights one star; once the last level is won
		// every star is lit.
		leveldone=PlayerPrefs.GetInt("leveldone");
		if (loading_object !=null)
			loading_object.SetActive (false);
		if (stars.Length>0)
		{
				for (int i=0;i<leveldone+1 && i<stars.Length;i++)
				{
						stars[i].gameObject.GetComponent<SpriteRenderer>().color = Color.white;		
				}
				
		}

	}
	
	void OnMouseEnter() {
		
		// Only a white sprite loads nextlevel; touch acts on enter, mouse on hold. loading_object
		// is shown before the load starts.
		if (gameObject.GetComponent<SpriteRenderer>().color == Color.white && Input.touchCount > 0)
		{
			audio.Play ();
			gameObject.transform.localScale = new Vector3(0.7f,0.7f,0.7f);
			if (loading_object !=null)
				loading_object.SetActive (true);
			Application.LoadLevel(nextlevel);		
		}
	}
	
	void OnMouseOver() { 
		if (Input.GetMouseButton(0) && gameObject.GetComponent<SpriteRenderer>().color == Color.white )
		{
			audio.Play ();
			gameObject.transform.localScale = new Vector3(0.7f,0.7f,0.7f);
			if (loading_object !=null)
				loading_object.SetActive (true);
			Application.LoadLevel(nextlevel);	
		}
	}
}
