/*
 * Flips the main camera by negating its orthographic size, calls Camera_Zoom.SetReverseView, and
 * removes its ScreenOverlay effect.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class Town3_Level3_Australia : MonoBehaviour {

	// Use this for initialization
	void Start () {

        Camera cam = Camera.main;

        //// Flip la camera
        cam.orthographicSize = -cam.orthographicSize;
        cam.GetComponent<Camera_Zoom>().SetReverseView();

        Destroy(cam.GetComponent<ScreenOverlay>());
	}

}
