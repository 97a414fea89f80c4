using UnityEngine;

public class Credits : MonoBehaviour
{

		public Vector3 endPoint = new Vector3 (0, 0, 550);
		public float speed = 0.1f;
		private float startTime;
		private float camDist;
		// Use this for initialization
		void Start ()
		{
				startTime = Time.time;	
				// camDist and startTime are recorded but Update moves at a fixed rate along z
				// only.
				camDist = Vector3.Distance (transform.position, endPoint);
		}
	
		// Update is called once per frame
		void Update ()
		{
				// Speed is units per second because it is scaled by frame time.
				float dT = Time.deltaTime * speed;
				transform.position += new Vector3(0,0,dT);
		}
}
