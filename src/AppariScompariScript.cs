/*
 * Hides or shows this object's renderer and collider together every delay seconds; visibile holds
 * the state the next toggle changes.
 */
using UnityEngine;

public class AppariScompariScript : MonoBehaviour {

	private float time = 0;
	public float delay = 5;
	public bool visibile = true;
	
	// Update is called once per frame
	void Update () {
			time += Time.deltaTime;
		
				if (time > delay)
				{
						  if(visibile)
						{
							renderer.enabled = false;
							GetComponent<Collider>().enabled = false;
						}
						else
						{
							renderer.enabled = true;
							GetComponent<Collider>().enabled = true;
						}
							
						// Resetting to zero drops any overshoot past delay.
						time = 0;
					
						  visibile = !visibile;
				}
	}
}
