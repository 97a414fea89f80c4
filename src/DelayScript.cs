/*
 * Hides the listed objects on start and reactivates them after a set delay.
 */
using UnityEngine;
using System.Collections;

public class DelayScript : MonoBehaviour {

	public GameObject[] deactivated;
	
	public float time = 2f;

    void Start (){
    	foreach (var g in deactivated){
    		g.SetActive(false);
    	}
        StartCoroutine(Wait());
    }

    IEnumerator Wait() {
        // WaitForSeconds uses scaled time, so a zero timeScale stalls reactivation.
        yield return new WaitForSeconds(time);
    	foreach (var g in deactivated){
    		g.SetActive(true);
    	}
    }
}
