/*
 * Fills the card for the plan now in progress with shortened course, plan and method names and a
 * day counter. Taps open either the plan scene or the current method. Before acting, both tap
 * handlers store the plan uuid and the Panel_My scroll position in the manager singletons, so the
 * next scene and the way back can find them.
 */
using UnityEngine;
/// <summary>
/// 课程计划的正在做的项的脚本
/// </summary>
public class UIParentMySubscription_IsDoItem : MonoBehaviour
{
    /// <summary>
    /// 课程计划的CourseTitle
    /// </summary>
    public UILabel lb_CourseName;
    /// <summary>
    /// 课程计划的planName
    /// </summary>
    public UILabel lb_PlanName;
    /// <summary>
    /// 课程计划的方法脚本
    /// </summary>
    public UILabel lb_MethodName;
    /// <summary>
    /// 进行的步骤
    /// </summary>
    public UILabel lb_Step;
    ParentsPlan plan;


    public  void SetContent(ParentsPlan plan)
    {
        this.plan = plan;
        InitPlan();
    }

    private void InitPlan()
    {
        // Each label has its own limit: 19 for the course, 15 for the plan, 14 for the method.
        // Longer text keeps one character fewer than the limit plus an ellipsis, so a 20-character
        // course title becomes 18 characters and "…".
        if (plan.courseTitle.Length > 19)
        {
            lb_CourseName.text = plan.courseTitle.Substring(0, 18) + "…";
        }
        else
        {
            lb_CourseName.text = plan.courseTitle;
        }
        if (plan.planName.Length > 15)
        {
            lb_PlanName.text = plan.planName.Substring(0, 14) + "…";
        }
        else
        {
            lb_PlanName.text = plan.planName;
        }
        if (plan.currentMethod.title.Length > 14)
        {
            // The title is cut before it goes through UIUtil.LabelTextBold, so the limit counts
            // only the title's own characters.
            lb_MethodName.text = UIUtil.LabelTextBold(plan.currentMethod.title.Substring(0, 13) + "…");
        }
        else
        {
            lb_MethodName.text = UIUtil.LabelTextBold(plan.currentMethod.title);
        }
        // Shows the raw day index over the total, for example "4/10"; the percentage on the
        // subscription card subtracts one day, but this does not.
        lb_Step.text = plan.currentDayIndex + "/" + plan.dayCount;
    }

    /// <summary>
    /// 进入课程计划大场景
    /// </summary>
    public void GotoPlanDown()
    {
        ParentCourseManage.GetInstance().planListPositionChange = 0;
        ParentCourseManage.GetInstance().myListPositionChange = GameObject.Find("Panel_My").GetComponent<UIPanel>().transform.localPosition.y;//回来的时候regresh
        ParentCourseManage.GetInstance().currentPlanUuid = plan.uuid;
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Plan);
        Debug.Log(ParentCourseManage.GetInstance().currentPlanUuid+"__________");
    }
    /// <summary>
    /// 进入子方法的详细信息
    /// </summary>
    public void GotoMethodDown()
    {
        ParentCourseManage.GetInstance().myListPositionChange = GameObject.Find("Panel_My").GetComponent<UIPanel>().transform.localPosition.y;//回来的时候regresh
        ParentMethodManager.getInstance().methodEnter = 1;
        ParentCourseManage.GetInstance().currentPlanUuid = plan.uuid;
        ParentMethodManager.getInstance().currentMethodID = plan.currentMethod.id;
        // Any url that is not the empty string, null included, marks the method through
        // CurrentMethodIsFinish and raises flags on both the first page and the more-courses page.
        // Only an empty url opens the detail scene. This card does not set
        // UIParentPlanItem.touchIndex.
        if (plan.currentMethod.url != string.Empty)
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
}
