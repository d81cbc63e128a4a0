/*
 * Cycles a label through a list of strings. show displays the first entry, and each
 * onLabelFlowFinish call moves to the next, wrapping after the last, resets the label to x = 700
 * and restarts the position tween one second later through enableFlowText. show must run first so
 * contentList is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIFlowText : MonoBehaviour
{

    List<string> contentList;
    int showIndex;

    public UILabel label;
    public TweenPosition twPos;

    public void show(List<string> _list)
    {
        showIndex = 0;
        contentList = _list;
        label.text = contentList[showIndex];
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void onLabelFlowFinish()
    {
        print("...onLabelFlowFinish...");
        if (showIndex >= contentList.Count - 1)
        {
            showIndex = 0;
        }
        else
        {
            showIndex += 1;
        }

        label.text = contentList[showIndex];
        Invoke("enableFlowText", 1.0f);

        var tempPosX = label.transform.localPosition;
        tempPosX.x = 700;
        label.transform.localPosition = tempPosX; 
    }

    public void enableFlowText()
    {
        twPos.ResetToBeginning();
        twPos.Play();
    }
}
