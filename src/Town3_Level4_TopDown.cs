/*
 * Switches the main camera to a fixed overhead view without its screen overlay, then keeps
 * alternating an alarm image between dark and red tints once per second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Town3_Level4_TopDown : MonoBehaviour
{
    [SerializeField]
    private UnityEngine.UI.Image UI_Alarm;

    void Start()
    {
        Camera cam = Camera.main;
        Destroy(cam.GetComponent<UnityStandardAssets.ImageEffects.ScreenOverlay>());
        cam.transform.parent.eulerAngles = new Vector3(0, 0, 0);
        // Pitch 90 looks straight down, and yaw 45 gives a diagonal view.
        cam.transform.eulerAngles = new Vector3(90, 45, 0);
        cam.transform.localPosition = new Vector3(0, 0, 0);
        // Keeps the rig's x and z but drops it to height zero.
        cam.transform.parent.transform.localPosition = new Vector3(cam.transform.parent.transform.localPosition.x, 0, cam.transform.parent.transform.localPosition.z);

        StartCoroutine(DelayFlash(new Color(0.0f,0.0f,0.0f,0.2f), true));
    }

    private IEnumerator DelayFlash(Color color, bool isRed)
    {
        yield return new WaitForSeconds(1f);

        UI_Alarm.color = color;
        
        // Each call starts the next with the flag flipped, so the tint alternates without end.
        if (isRed)
        {
            StartCoroutine(DelayFlash(new Color(0.5f,0.0f,0.0f,0.2f), false));
        }
        else
        {
            StartCoroutine(DelayFlash(new Color(0.0f, 0.0f, 0.0f, 0.2f),true));
        }
    }
    
}
