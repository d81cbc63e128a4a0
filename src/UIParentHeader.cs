/*
 * Provides the page header that each scene shares and keeps ParentScenesManager's scene stack in
 * step with scene loads. Start pushes the loaded scene unless it is already on top, and OnDestroy
 * pops scenes the manager lists as not-back. setHeader picks one of two layouts. Back, from the
 * button or the Escape key, goes through BackBtnDown, which asks for confirmation in game and test
 * scenes before popping the stack and loading the previous scene. Event "2016" sends the user to
 * the plan score scene, and app pause stops scaled time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIParentHeader : MonoBehaviour
{

    /// <summary>
    /// Assigned in Start rather than Awake, so getInstance returns null until this component's
    /// Start has run.
    /// </summary>
    static UIParentHeader instance;

    ///第一个样式
    public GameObject goMode1;
    ///第二个样式
    public GameObject goMode2;

    ///第一个样式的返回按钮
    public GameObject btnBack1;

    ///第二个样式的返回按钮
    public GameObject btnBack2;

    ///标题
    public UILabel lblTitle1;

    ///标题
    public UILabel lblTitle2;

    ///右上角按钮标题
    public UILabel lblRightBtn;

    public UIButton btnRight;
    private BtnCallback rightBtnCallback;

    public List<string> skipSceneList;

    private List<string> inGameSceneList;
    private List<string> outGameSceneList;
    /// <summary>
    /// Latch for Escape in Update, so holding the key triggers Back once.
    /// </summary>
    private bool isBackDown = false;

    public delegate void BtnCallback();

    public static UIParentHeader getInstance()
    {
        return instance;
    }

    // Use this for initialization
    void Start()
    {
        Debug.Log("++++++++++++++++++++++++++++++enter Scene:" + Application.loadedLevelName);
        isBackDown = false;
        instance = this;
        inGameSceneList = new List<string>(ParentScenesManager.inGameSceneArray);
        outGameSceneList = new List<string>(ParentScenesManager.outGameSceneArray);
        //压栈
        if (ParentScenesManager.getInstance().getTopScene() != Application.loadedLevelName)
        {
            ParentScenesManager.getInstance().pushScene(Application.loadedLevelName);
        }

        ParentScenesManager.getInstance().printStack();

        ParentEventManager.Instance.AddEvent("2016", CurrentPlanIsFinishReturn);

    }

    private void CurrentPlanIsFinishReturn(string strEvent, string args)
    {
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_PlanScore);
    }

    void OnDestroy()
    {
        // Only scenes the manager reports as not-back are popped, by name, when this header is
        // destroyed. Every other scene stays on the stack for Back to return to.
        if (ParentScenesManager.getInstance().isInNotBackList(Application.loadedLevelName))
        {
            ParentScenesManager.getInstance().popTopScene(Application.loadedLevelName);
        }
        ParentEventManager.Instance.RemoveEvent("2016", CurrentPlanIsFinishReturn);
    }

    // Update is called once per frame
    void Update()
    {
        // While a back button is visible, Escape acts as Back. isBackDown makes it fire only once
        // while the key is held; releasing it lets the next press fire again.
        if ((btnBack1.activeInHierarchy || btnBack2.activeInHierarchy))
        {
            if (Input.GetKey(KeyCode.Escape) && !isBackDown)
            {
                isBackDown = true;
                BackBtnDown();
            }
            else if (!Input.GetKey(KeyCode.Escape))
            {
                isBackDown = false;
            }
        }
        else if (Application.loadedLevelName == ParentScenesManager.Scene_FirstPage ||
            Application.loadedLevelName == ParentScenesManager.Scene_Login)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                UIParentComfirm.instance.ShowComfirm("您想退出?", exitComfirmYes, null);
            }
        }
    }

    ///mode : 1 判断头部模式0不显示;1有标题和返回按钮和右上角按钮，还有第二个样式;2有返回和标题带下划线

    ///showBack : 是否显示返回按钮

    /// rightBtnTitle : 右上角按钮标题

    /// rightBtnCall : 右上角按钮回调
    public void setHeader(int mode, string title = null, bool showBack = true,
        string rightBtnTitle = null, BtnCallback rightBtnCall = null)
    {
        // Mode 0 hides both layouts, 1 shows the first and 2 shows the second. Any other value
        // changes nothing.
        switch (mode)
        {
            case 0:
                goMode1.SetActive(false);
                goMode2.SetActive(false);
                break;
            case 1:
                goMode1.SetActive(true);
                goMode2.SetActive(false);
                // Titles over 14 characters are cut to 13 plus "…". A 20-character title shows 13
                // characters and the ellipsis, and a 14-character title is kept whole. Mode 1
                // reads title.Length, so the title must not be null here.
                lblTitle1.text = UIUtil.LabelTextBold(
                    title.Length > 14 ? (title.Substring(0, 13) + "…") : title);

                // The right button gets its text and callback only when both a title and a
                // callback are given. Otherwise it is hidden.
                if (rightBtnTitle != null && rightBtnCall != null)
                {
                    lblRightBtn.text = UIUtil.LabelTextBold(rightBtnTitle);
                    rightBtnCallback = rightBtnCall;
                }
                else
                {
                    btnRight.gameObject.SetActive(false);
                }

                // showBack affects only the mode 1 back button. Mode 2 leaves btnBack2 as it is.
                btnBack1.SetActive(showBack);
                break;
            case 2:
                //标题加返回
                goMode1.SetActive(false);
                if (title != null)
                {
                    lblTitle2.gameObject.SetActive(true);
                    lblTitle2.text = UIUtil.LabelTextBold(
                        title.Length > 14 ? (title.Substring(0, 13) + "…") : title);
                }
                else
                {
                    lblTitle2.gameObject.SetActive(false);
                }
                goMode2.SetActive(true);
                break;
            default:
                break;
        }
    }


    void exitComfirmYes()
    {
        Application.Quit();
    }

    //返回键回上一页面
    public void BackBtnDown()
    {
        Debug.Log("................................................BackBtnDown................................................");

        // In game and test scenes backToPrePage runs only from the confirm button. The cancel
        // button has a null callback, so it just closes the dialog.
        if (ParentScenesManager.getInstance().gameSceneList.Contains(Application.loadedLevelName))
        {
            UIParentComfirm.instance.ShowComfirm("训练尚未完成，确定要退出?", backToPrePage, null,
               "坚决退出", "继续训练");
        }
        else if (ParentScenesManager.getInstance().testSceneList.Contains(Application.loadedLevelName))
        {
            UIParentComfirm.instance.ShowComfirm("测评尚未完成，确定要退出?", backToPrePage, null,
                "坚决退出", "继续测评");
        }
        else
        {
            backToPrePage();
        }
        return;
    }

    void backToPrePage()
    {
        // The first page has nothing to go back to. In other scenes the popped name is loaded when
        // popScene returns one.
        if (Application.loadedLevelName != ParentScenesManager.Scene_FirstPage)
        {
            string s = ParentScenesManager.getInstance().popScene();
            if (s != null)
            {
                ParentScenesManager.getInstance().gotoScene(s);
            }
        }
    }

    //右上角按钮
    public void rightBtnDown()
    {
        print("..........rightBtnDown");
        // rightBtnCallback is set only by setHeader in mode 1 when both a right-button title and a
        // callback are passed.
        rightBtnCallback();
    }

    public void closeGame()
    {
        // Not-back scenes ask before leaving. The confirm button, or the direct path, hands
        // control to the manager's backToLastKeyScene.
        if (ParentScenesManager.getInstance().isInNotBackList(Application.loadedLevelName))
        {
            UIParentComfirm.instance.ShowComfirm("训练尚未完成，确定要退出?", backToLastKeyScene, null,
               "坚决退出", "继续训练");
        }
        else
        {
            backToLastKeyScene();
        }
    }

    void backToLastKeyScene()
    {
        ParentScenesManager.getInstance().backToLastKeyScene();
    }


    void OnApplicationPause(bool isPause)
    {
        // A timeScale of 0 stops time-scaled timers and animations while the app is paused.
        // Resuming sets it to 1 whatever value it had before.
        if (isPause)
        {
        Time.timeScale = 0f;
        }
        else
        {
            Time.timeScale = 1f;
        }

    }

}
