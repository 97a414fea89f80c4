using UnityEngine;

public class CameraShake : MonoBehaviour {

  
    // Transform of the camera to shake. Grabs the gameObject's transform
    // if null.
    public Transform camTransform;

    // How long the object should shake for.
    public float shake = 0f;
	private Vector3 originalPos;
    // Amplitude of the shake. A larger value shakes the camera harder.
    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1.0f;


    void Awake()
    {
        if (camTransform == null)
        {
            camTransform = GetComponent(typeof(Transform)) as Transform;
        }
    }

    void OnEnable()
    {
        // The rest position is captured on enable; any other move of the transform while enabled
        // is overwritten every Update.
        originalPos = camTransform.localPosition;
    }

    void Update()
    {
        if (shake > 0)
        {
            camTransform.localPosition = originalPos+ Random.insideUnitSphere * shakeAmount;
            shake -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            shake = 0f;
            camTransform.localPosition = originalPos;
        }
    }
	
	public void Shake()
	{
		// Each hit restarts the timer at 0.2 s instead of adding to it, so rapid hits never
		// lengthen a shake.
		shake = 0.2f;
	}
}
