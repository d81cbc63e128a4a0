/*
 * Drives a four-tab bottom bar that switches scenes and highlights the tab matching the loaded
 * scene. SetBotton maps Application.loadedLevelName to a tab index, turns that toggle on and marks
 * it by emptying the fill of its first sprite. Each button handler first zeroes the list-position
 * value kept by the manager of the scene being left, then asks ParentScenesManager to change scene
 * and refreshes the highlight. The static index outlives any single bar, so a later bar starts
 * from the last chosen tab.
 */
using UnityEngine;

public class UIParentBottomTab : MonoBehaviour
{

    UIToggle[] toogles;
    /// <summary>
    /// Tab order is 0 first page, 1 test list, 2 method and 3 my page; when the loaded scene
    /// matches none of these, SetBotton keeps the previous value.
    /// </summary>
    public static int index = 0;

    void Start()
    {
        SetBotton();

    }
    void SetBotton()
    {
        // Toggles are found among the children in hierarchy order, so the child order has to match
        // the index mapping below.
        toogles = this.gameObject.GetComponentsInChildren<UIToggle>();

        if (Application.loadedLevelName == ParentScenesManager.Scene_FirstPage)
        {
            index = 0;
        }
        else if (Application.loadedLevelName == ParentScenesManager.Scene_TestList)
        {
            index = 1;
        }
        else if (Application.loadedLevelName == ParentScenesManager.Scene_Method)
        {
            index = 2;
        }
        else if (Application.loadedLevelName == ParentScenesManager.Scene_My)
        {
            index = 3;
        }

        toogles[index].value = true;//Toggle赋值

        // Every tab's first UISprite is filled completely, then the selected one is set to zero
        // fill, so exactly one tab shows the empty state.
        for (int i = 0; i < toogles.Length; i++)
        {
            toogles[i].GetComponentsInChildren<UISprite>()[0].fillAmount = 1.0f;
        }
        toogles[index].GetComponentsInChildren<UISprite>()[0].fillAmount = 0;
    }
    /// <summary>
    /// 爱学习界面
    /// </summary>
    public void button0Down()
    {
        // Tapping the first-page tab while already on it does nothing; the other handlers navigate
        // even when their scene is already loaded.
        if (Application.loadedLevelName != ParentScenesManager.Scene_FirstPage)
        {
            if (Application.loadedLevelName == ParentScenesManager.Scene_Method)
            {
                ParentMethodManager.getInstance().methodPositionChange = 0;
            }
            else if (Application.loadedLevelName == ParentScenesManager.Scene_TestList)
            {
                ParentTestManager.getInstance().testListPositionChange = 0;
            }
            else if (Application.loadedLevelName == ParentScenesManager.Scene_My)
            {
                ParentCourseManage.GetInstance().myListPositionChange = 0;
            }
            // index is set before SetBotton, but SetBotton reassigns it from
            // Application.loadedLevelName, so the highlight follows whichever scene is reported
            // loaded at that moment.
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_FirstPage);
            index = 0;
            SetBotton();
        }
    }
    /// <summary>
    ///检测问题・做计划界面
    /// </summary>
    public void button1Down()
    {
        if (Application.loadedLevelName == ParentScenesManager.Scene_Method)
        {
            ParentMethodManager.getInstance().methodPositionChange = 0;
        }
        else if (Application.loadedLevelName == ParentScenesManager.Scene_TestList)
        {
            ParentTestManager.getInstance().testListPositionChange = 0;
        }
        else if (Application.loadedLevelName == ParentScenesManager.Scene_My)
        {
            ParentCourseManage.GetInstance().myListPositionChange = 0;
        }
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TestList);
        index = 1;
        SetBotton();
    }
    /// <summary>
    /// 爱哈博方法界面
    /// </summary>
    public void button2Down()
    {
        if (Application.loadedLevelName == ParentScenesManager.Scene_Method)
        {
            ParentMethodManager.getInstance().methodPositionChange = 0;
        }
        else if (Application.loadedLevelName == ParentScenesManager.Scene_TestList)
        {
            ParentTestManager.getInstance().testListPositionChange = 0;
        }

        else if (Application.loadedLevelName == ParentScenesManager.Scene_My)
        {
            ParentCourseManage.GetInstance().myListPositionChange = 0;
        }
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Method);
        index = 2;
        SetBotton();
    }
    /// <summary>
    /// 登录界面             
    /// </summary>
    public void button3Down()
    {
        // When logged in this tab opens the my page directly; otherwise the current scene is
        // stored with setKeyScene before the login scene opens.
        if (ParentUser.getInstance().loginStatus == ParentUser.LoginType.Login)
        {
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_My);
        }
        else
        {
            ParentScenesManager.getInstance().setKeyScene(Application.loadedLevelName);
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Login);//跳转到登录页面
        }

        if (Application.loadedLevelName == ParentScenesManager.Scene_Method)
        {
            ParentMethodManager.getInstance().methodPositionChange = 0;
        }
        else if (Application.loadedLevelName == ParentScenesManager.Scene_TestList)
        {
            ParentTestManager.getInstance().testListPositionChange = 0;
        }
        else if (Application.loadedLevelName == ParentScenesManager.Scene_My)
        {
            ParentCourseManage.GetInstance().myListPositionChange = 0;
        }
        index = 3;
        SetBotton();
    }
}
