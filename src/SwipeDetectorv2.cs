/*
 * Reads the first touch while two or more fingers are down and turns a mostly horizontal release
 * into a camera rotation through the Camera_Rotate component on the same object. A beginning touch
 * records its start position; on release, horizontal travel over comfortZone with vertical travel
 * under comfortZone + 20 marks a swipe, and vertical travel over comfortZone then cancels it.
 */
using UnityEngine;

public class SwipeDetectorv2 : MonoBehaviour
{
    private float startTime;
    private Vector2 startPos;
    private bool couldBeSwipe;
    private float lastSwipeTime;

    private float comfortZone = 100;
    private float minSwipeDist = 50f;
    private float maxSwipeTime = 0.5f;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount > 1)
        {
            Touch touch = Input.touches[0];

            switch (touch.phase)
            {
                case TouchPhase.Began:
				lastSwipeTime = 0;
				startPos = touch.position;
				startTime = Time.time;
				break;
			case TouchPhase.Ended:
				if (Mathf.Abs(touch.position.x - startPos.x) > comfortZone)
				{
					if (Mathf.Abs(touch.position.y - startPos.y) < comfortZone + 20)
					{
					    couldBeSwipe = true;
					}
				}
				if (Mathf.Abs(touch.position.x - startPos.x) > comfortZone)
				{
					if (Mathf.Abs(touch.position.y - startPos.y) > comfortZone)
					{
						Debug.Log("error");
						couldBeSwipe = false;
					}
				}
				if (Mathf.Abs(touch.position.x - startPos.x) < 2)
				{
					if (Mathf.Abs(touch.position.y - startPos.y) < 2)
					{
						Debug.Log("click");
					}
			    }
			    if (couldBeSwipe)
                {
				   
					float swipeSign = Mathf.Sign(touch.position.x - startPos.x);
					// Rightward travel calls Rotate(0) and leftward Rotate(1); for example, a
					// start x of 100 and an end x of 250 passes comfortZone and gives sign +1.
					if (swipeSign > 0)
					{
						GetComponent<Camera_Rotate>().Rotate(0);
					} else if (swipeSign < 0)
					{
						GetComponent<Camera_Rotate>().Rotate(1);
					}
					lastSwipeTime = Time.time;
					couldBeSwipe = false;
                }
                break;
              
    
            }
        }
    }
}
