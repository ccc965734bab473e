/*
 * Detects quick swipes from touch input and turns horizontal ones into a facing change: the player
 * is flipped, its rotation cleared and the follow camera's horizontal offset set to match. A touch
 * that begins records the start time and position, and on release it counts as a swipe only if it
 * was fast and long enough. Vertical swipes are classified but have no effect.
 */
using UnityEngine;

public class SwipeScript : MonoBehaviour {

    /// <summary>
    /// One set of start fields serves all touches, so with several fingers the latest Began
    /// overwrites the start of the others.
    /// </summary>
    private Vector2 fingerStartPos = Vector2.zero;                       

    private float fingerStartTime;
    private float minSwipeDist = 50.0f;                                
    private float maxSwipeTime = 0.5f;                                   
    private bool isSwipe = false;
    public FollowCamera followCameraScript;
    public Transform playerTransform;



    void Update()
    {

        if (Input.touchCount > 0)
        {

            foreach (Touch touch in Input.touches)
            {

                switch (touch.phase)
                {



                    case TouchPhase.Began:

                        isSwipe = true;
                        fingerStartTime = Time.time;
                        fingerStartPos = touch.position;

                        break;



                    case TouchPhase.Canceled:

                        isSwipe = false;

                        break;



                    case TouchPhase.Ended:

                        float gestureTime = Time.time - fingerStartTime;
                        float gestureDist = (touch.position - fingerStartPos).magnitude;

                        // Both limits are strict: under 0.5 seconds and over 50 screen pixels.
                        // Example: from (100,200) to (180,210) in 0.3 s gives a distance of about
                        // 80.6, so it is a swipe.
                        if (isSwipe && gestureTime < maxSwipeTime && gestureDist > minSwipeDist)
                        {

                            Vector2 dir = touch.position - fingerStartPos;
                            Vector2 swipeType = Vector2.zero;                                              

                            // The larger component wins, so the example's dx 80 against dy 10 is a
                            // right swipe; equal components count as vertical.
                            if (Mathf.Abs(dir.x) > Mathf.Abs(dir.y))
                            {

                                swipeType = Vector2.right * Mathf.Sign(dir.x);


                            }
                            else
                            {

                              swipeType = Vector2.up * Mathf.Sign(dir.y);




                            }
                            if (swipeType.x != 0.0f)
                            {

                                if (swipeType.x > 0.0f)
                                {
                                  
                                    followCameraScript.xOffset = -2.86f;
                                    playerTransform.localScale = new Vector3(-1f, 1f, 1f);
                                    playerTransform.rotation = Quaternion.Euler(0, 0, 0);

                                }
                                else
                                {
                                    followCameraScript.xOffset = 3.8f;
                                    playerTransform.localScale = new Vector3(1f, 1f, 1f);
                                    playerTransform.rotation = Quaternion.Euler(0, 0, 0);
                                }
                                

                            }

                        }

                        break;
                }

            }
        }
    }
}
