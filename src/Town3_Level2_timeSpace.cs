/*
 * Adds a Vortex effect to the main camera with a 90-degree angle, radius (1, 1) and the assigned
 * shader, then runs game time 1.5 times faster.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class Town3_Level2_timeSpace : MonoBehaviour {
    public Shader Vortex;

	// Use this for initialization
	void Start () {

        Camera.main.gameObject.AddComponent<Vortex>().angle = 90;
        Camera.main.gameObject.GetComponent<Vortex>().radius = new Vector2(1f, 1f);
        Camera.main.gameObject.GetComponent<Vortex>().shader = Vortex;

        Time.timeScale = 1.5f; 

    }

}
