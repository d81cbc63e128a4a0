/*
 * Shows one plan row with its course title and current method title, and opens that method when
 * its button is tapped. SetContents stores the plan and fills the labels; tapping records the
 * plan's uuid on ParentCourseManage before going to the method detail, and the "1010" event,
 * subscribed in Start and removed in OnDestroy, opens the web page only for the row matching that
 * uuid.
 */
using UnityEngine;


public class UIParentsTaskItemList : MonoBehaviour
{
    public UILabel courseLabel;//课程名称
    public UIButton methodButton;//课程分配到的方法

    int index;//下标
    ParentsPlan planData;//用于存储从服务器拿取到的数据

    void Start()
    {
        UIEventListener.Get(methodButton.gameObject).onClick = gotoDetaiScene;
        //跳转到WevView界面
        ParentEventManager.Instance.AddEvent("1010", MethodIsFinishReturn);

    }
    void OnDestroy()
    {
        ParentEventManager.Instance.RemoveEvent("1010", MethodIsFinishReturn);
    }
    /// <summary>
    /// 1.3需求修改
    /// </summary>
    /// <param name="strEvent"></param>
    /// <param name="args"></param>
    void MethodIsFinishReturn(string strEvent, string args)
    {
        // Only the row whose plan's method was finished opens its page.
        if (planData.uuid == ParentCourseManage.GetInstance().currentPlanUuid)
        {
            CommonUtil.gotoWebView(planData.currentMethod.url);
        }
    }
    /// <summary>
    /// 根据拿到的数据刷新界面
    /// </summary>
    void RefreshUI()
    {
        // Course titles of 15 or more characters show their first 15 plus an ellipsis; method
        // titles are cut only above 14, so a 14-character method title shows in full.
        if (planData.courseTitle.Length >= 15)
        {
            courseLabel.text = planData.courseTitle.Substring(0, 15) + "...";
        }
        else
        {
            courseLabel.text = planData.courseTitle;
        }
        if (planData.currentMethod.title.Length > 14)
        {
            methodButton.transform.GetChild(1).GetComponent<UILabel>().text = planData.currentMethod.title.Substring(0, 14) + "...";
        }
        else
        {
            methodButton.transform.GetChild(1).GetComponent<UILabel>().text = planData.currentMethod.title;
        }

    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void SetContents(int _index, ParentsPlan plans)
    {
        this.index = _index;
        this.planData = plans;
        RefreshUI();
    }
    /// <summary>
    /// 方法按钮
    /// </summary>
    /// <param name="go"></param>
    public void gotoDetaiScene(GameObject go)
    {
        ParentCourseManage.GetInstance().currentPlanUuid = planData.uuid;
        ParentMethodManager.getInstance().currentMethodID = planData.currentMethod.id;
        ParentMethodManager.getInstance().methodEnter = 1;
        // currentDayIndex 3 becomes touchIndex 2.
        UIParentPlanItem.touchIndex = planData.currentDayIndex - 1;
        ParentMethodManager.getInstance().PlanGoMethodDetailByType(planData.currentMethod);
    }
}
