/*
 * Runs the paged intro screen. Start creates indexCount grey dots, spaced 55 apart at y -871, plus
 * one white dot. It also publishes its own GameObject as currentPanel, which UIParentStartScroll
 * slides. Update keeps the white dot over the grey dot for currentIndex. The button opens the
 * first page and sets isFisrtUse to 1.
 */
using UnityEngine;


public class UIParentStart : MonoBehaviour
{

    public GameObject huiSprite;

    public GameObject baiSprite;


    public static int indexCount = 3;

    /// <summary>
    /// Static and not reset in Start; UIParentStartScroll changes it on swipes.
    /// </summary>
    public static int currentIndex = 0;//当前页面

    public GameObject dotContent;

    GameObject baiDot;

    public static GameObject currentPanel;

    public GameObject gotoFisrtPageButton;


    // Use this for initialization
    void Start () {

        currentPanel = this.gameObject;
        for (int i = 0; i < indexCount; i++)
        {
            GameObject go = NGUITools.AddChild(dotContent, huiSprite);
            // With three dots, x is -57, -2 and 53.
            go.transform.localPosition = new Vector3(-57 + i * 55, -871, 0);
            go.transform.localScale = new Vector3(1, 1, 1);
        }

        // Created after the grey dots and starting over the first one.
        baiDot = NGUITools.AddChild(dotContent, baiSprite);
        baiDot.transform.localPosition = new Vector3(-57, -871, 0);
        baiDot.transform.localScale = new Vector3(1, 1, 1);


        UIEventListener.Get(gotoFisrtPageButton).onClick = GotoFisrtButton;

    }
	
	// Update is called once per frame
	void Update () {
        SetBaiPosition();
    }


    void SetBaiPosition()
    {
        if (baiDot != null)
        {
            baiDot.transform.localPosition = new Vector3(-57 + currentIndex * 55, -871, 0);
            baiDot.transform.localScale = new Vector3(1, 1, 1);
        }

    }





    public void GotoFisrtButton(GameObject go)
    {
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_FirstPage);
        ParentApp.getInstance().isFisrtUse = 1;
    }
}
