using UnityEngine;

/// <summary>
/// Two-finger pinch zoom on the camera's orthographic size, within a minimum and maximum.
/// </summary>
public class Camera_Zoom : MonoBehaviour {

	[SerializeField] float minSize = 2f;
	[SerializeField] float maxSize = 10f;
	[SerializeField] float speed = 0.01f;
	// -1 once the view is upside down, where the size stays negative.
	float sign = 1;

	public void SetReverseView()
	{
		sign = -1;
	}

	void Update()
	{
		if (Input.touchCount != 2)
			return;
		Touch a = Input.touches[0];
		Touch b = Input.touches[1];
		float before = ((a.position - a.deltaPosition) - (b.position - b.deltaPosition)).magnitude;
		float now = (a.position - b.position).magnitude;
		Camera cam = GetComponent<Camera>();
		// Fingers moving apart shrink the size, which zooms in.
		cam.orthographicSize = sign * Mathf.Clamp(Mathf.Abs(cam.orthographicSize) + (before - now) * speed, minSize, maxSize);
	}
}
