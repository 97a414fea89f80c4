// Stand-in for the app store that receives the "donate" message. No store can be reached here,
// so it always answers that nothing was paid.
using UnityEngine;

public class Store : MonoBehaviour {
	void donate() {
		Debug.Log("Store: nothing was paid (no store can be reached)");
	}
}
