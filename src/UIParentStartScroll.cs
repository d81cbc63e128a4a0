/*
 * Turns a drag into a page step for the intro pager. The first OnDrag of a touch records direction
 * once delta.x passes ±0.5. The next OnPress applies the step to UIParentStart.currentIndex, kept
 * within 0 to indexCount-1, and clears the flags. Update eases the shared panel toward that page.
 */
using UnityEngine;

public class UIParentStartScroll : MonoBehaviour
{

    bool isTouch;
    bool isRight;
    bool isLeft;

    // Use this for initialization
    void Start()
    {
        isTouch = false;
    }

    // Update is called once per frame
    void Update()
    {
        // The target is x = -currentIndex * 1080, e.g. -2160 on the third page. Each frame covers
        // deltaTime*2 of the remaining distance, so the motion slows as it arrives.
        UIParentStart.currentPanel.transform.localPosition = Vector3.Lerp(UIParentStart.currentPanel.transform.localPosition, new Vector3(-UIParentStart.currentIndex * 1080, 0, 0), Time.deltaTime * 2);
    }
    void OnDrag(Vector2 delta)
    {
        Debug.Log("OnDrag");
        if (isTouch == false)
        {
            // A rightward drag sets isRight, which steps back a page; a leftward drag sets isLeft,
            // which steps forward.
            if (delta.x > 0.5)
            {
                isRight = true;
            }
            else if (delta.x < -0.5)
            {
                isLeft = true;
            }

            isTouch = true;
            Debug.Log("...........touch：true");
        }


    }

    void OnPress()
    {
        Debug.Log("OnPress+++++++++++++");
        if (isLeft)
        {
            if (UIParentStart.currentIndex < UIParentStart.indexCount - 1)
            {
                UIParentStart.currentIndex++;
            }
        }
        if (isRight)
        {
            if (UIParentStart.currentIndex > 0)
            {
                UIParentStart.currentIndex--;
            }
        }

        isTouch = false;
        Debug.Log("...........touch：false");
        isLeft = false;
        isRight = false;
    }
}
