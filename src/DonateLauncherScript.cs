/*
 * A sprite button that, while its sprite is white, plays its click sound, shrinks to 0.7 scale and
 * sends "donate" to donateobj, either when a touch enters it or while the left mouse button is
 * held over it. timeout then blocks further presses for half a second until Wait resets it.
 */
using UnityEngine;
using System.Collections;

public class DonateLauncherScript : MonoBehaviour {
	public int leveldone;
	public string nextlevel = "";
	private bool timeout = true;
	public GameObject donateobj;
	
	// Use this for initialization
	void Start () {
	}
	
	void OnMouseEnter() {
		if (gameObject.GetComponent<SpriteRenderer>().color == Color.white && Input.touchCount > 0 && timeout)
		{
			timeout = false;
			audio.Play ();
			gameObject.transform.localScale = new Vector3(0.7f,0.7f,0.7f);
			donateobj.SendMessage("donate", SendMessageOptions.DontRequireReceiver);
			StartCoroutine(Wait());
		}
	}
	
	void OnMouseOver() { 
		if (Input.GetMouseButton(0) && gameObject.GetComponent<SpriteRenderer>().color == Color.white && timeout )
		{
			timeout = false;
			audio.Play ();
			gameObject.transform.localScale = new Vector3(0.7f,0.7f,0.7f);
			donateobj.SendMessage("donate", SendMessageOptions.DontRequireReceiver);
			StartCoroutine(Wait());
		}
	}
	
	IEnumerator Wait()
	{
		yield return new WaitForSeconds(0.5f);
		timeout = true;
	}
}
