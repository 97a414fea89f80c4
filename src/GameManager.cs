using UnityEngine;

/// <summary>
/// Has no fields; Update and Spawn do nothing when called.
/// </summary>
public class GameManager : MonoBehaviour 
{	
	public GameManager ()
	{
	}
	
	// Update is called once per frame

	void Update () 
	{
	}
	
	void Spawn()
	{
	}
}
