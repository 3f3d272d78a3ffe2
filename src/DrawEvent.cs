/*
 * Detects a left-button mouse swipe: it stores the pointer position on press and release, and if
 * either axis moved more than swipeThreshold pixels, it logs the direction of the larger movement.
 */
using UnityEngine;

public class DrawEvent : MonoBehaviour
{
    private Vector2 startMousePosition;
    private Vector2 endMousePosition;
    /// <summary>
    /// Screen pixels, compared against each axis separately rather than the diagonal length.
    /// </summary>
    private float swipeThreshold = 50f; // 滑动阈值，根据需要调整

    private bool isSwiping = false;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            startMousePosition = Input.mousePosition;
            isSwiping = true;
        }

        // isSwiping makes a release count only after a press this component saw.
        if (Input.GetMouseButtonUp(0) && isSwiping)
        {
            endMousePosition = Input.mousePosition;
            isSwiping = false;
            DetectSwipe();
        }
        
     
    }

    private void DetectSwipe()
    {
        float swipeDeltaX = endMousePosition.x - startMousePosition.x;
        float swipeDeltaY = endMousePosition.y - startMousePosition.y;

        if (Mathf.Abs(swipeDeltaX) > swipeThreshold || Mathf.Abs(swipeDeltaY) > swipeThreshold)
        {
            // Equal movement on both axes goes to the vertical branch; a delta of (80, -30) is
            // horizontal and positive, so it logs the right-swipe message.
            if (Mathf.Abs(swipeDeltaX) > Mathf.Abs(swipeDeltaY))
            {
                // 水平滑动
                if (swipeDeltaX > 0)
                {
                    // 右滑
                    Debug.Log("右滑");
                }
                else
                {
                    // 左滑
                    Debug.Log("左滑");
                }
            }
            else
            {
                // 垂直滑动
                if (swipeDeltaY > 0)
                {
                    // 上滑
                    Debug.Log("上滑");
                }
                else
                {
                    // 下滑
                    Debug.Log("下滑");
                }
            }
        }
    }
}
