using UnityEngine;

public class Shake : MonoBehaviour {
   
	// How long the object should shake for.
	public float shake = 0.4f;

	// Amplitude of the shake. A larger value shakes the camera harder.
	public float shakeAmount = .01f;

	/// <summary>
	/// Scales how fast the shake time runs out. 0.4 at 0.8 lasts 0.5 seconds.
	/// </summary>
	public float decreaseFactor = 0.8f;
	
	
	public Transform shakeTransform;
	
	Vector3 originalPos;
	
	void Awake()
	{
		if (shakeTransform == null)
		{
			shakeTransform = GetComponent(typeof(Transform)) as Transform;
		}
	}


	/// <summary>
	/// Records the rest position when enabled, so the jitter stays centred and the object returns
	/// there afterwards.
	/// </summary>
	void OnEnable(){originalPos = shakeTransform.localPosition;}
	void Update(){
		if (shake > 0){
			shakeTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
			shake -= Time.deltaTime* decreaseFactor;
		}else{
			shake = 0f;
			shakeTransform.localPosition = originalPos;
			// Removes only this component once finished. Adding it again starts a new shake.
			Destroy(this);
		}

	}
}
