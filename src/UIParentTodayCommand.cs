/*
 * Handles a click on an entry whose type picks the action: 1 works with methodData, 2 with
 * testData, and any other value does nothing.
 */
using UnityEngine;

public class UIParentTodayCommand : MonoBehaviour {

    public ParentTodayCommand _commandData;
    GameObject uiButton;
    public int type = 0; // 1 方法 2 测试
    public ParentMethod methodData;
    public ParentTestItem testData;

	// Use this for initialization
	void Start () {
        uiButton = this.gameObject;
        UIEventListener.Get(uiButton).onClick = gotoScence;
	}
    void OnDestroy()
    {

    }

    public void gotoScence(GameObject go)
    {
        Debug.LogError(type +"###########################");
        if (type == 1)
        {
            ParentMethodManager.getInstance().currentMethodID = methodData.id;
            // A method with a non-empty url is marked finished and the plan flags are set without
            // any scene change. An empty url opens the method detail scene instead.
            if (methodData.url != string.Empty)
            {
                ParentMethodManager.getInstance().CurrentMethodIsFinish();
                UIParentFirstPageManage.isDoPlan = true;
                UIparentMoreCoursePage.isHaveDoPlan = true;
            }
            else
            {
                ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_MethodDetail);
            }
        }
        if (type == 2)
        {
            ParentTestManager.getInstance().currentTestId = testData.id;
            // Sets the test id and testEnter 2 before the test intro scene opens.
            ParentTestManager.getInstance().testEnter = 2;
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TestIntro);
        }



    }
}
