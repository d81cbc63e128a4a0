/*
 * Lays out one in-progress subscription card and sends taps on it to the plan scene or the method
 * scene. SetContent stores the plan and runs InitPlan, which fills the course and plan labels,
 * shifts lower widgets down when a label wraps onto extra lines, sets the progress bar and grows
 * the background by the same total. That total, yChangeCount, is carried from one label to the
 * next, so each later widget drops by all the growth above it; the total is also subtracted from
 * UIParentMy.itemY. Both Goto methods write the selected plan into manager singletons before
 * acting.
 */
using UnityEngine;
using LitJson;
/// <summary>
/// 家长端 -订阅页 课程计划
/// </summary>
public class UIParentMySubscription : MonoBehaviour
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
    /// 课程计划的Progress
    /// </summary>
    public UILabel lb_Progress;
    /// <summary>
    /// Static, so the distances measured by the most recent Start are shared by every card.
    /// </summary>
    private static float height_courseNameToProgress;
    private static float height_ProgressToPlanName;
    /// <summary>
    /// 课程计划
    /// </summary>
    private ParentsPlan plan;
    /// <summary>
    /// Starting y of the course label, recorded in Start.
    /// </summary>
    private float UIWidgetHeight;
    /// <summary>
    /// 文字高度异常改变总值
    /// </summary>
    private float yChangeCount;
    /// <summary>
    /// 进度条的Prefbas
    /// </summary>
    public GameObject progress;
    public UITexture texture_Bg;
	// Use this for initialization
	void Start ()
    {
        height_courseNameToProgress = lb_CourseName.transform.localPosition.y - lb_Progress.transform.localPosition.y;
        height_ProgressToPlanName = lb_Progress.transform.localPosition.y - lb_PlanName.transform.localPosition.y;
        UIWidgetHeight = lb_CourseName.transform.localPosition.y;
        // Only reset here; InitPlan adds to it without clearing, so a second SetContent on the
        // same card builds on the earlier growth.
        yChangeCount = 0;
    }
    /// <summary>
    /// 设置我正在上的课的内容
    /// </summary>
    /// <param name="plan"></param>
    public void SetContent(ParentsPlan plan)
    {
        this.plan = plan;
        InitPlan();
    }

    private void InitPlan()
    {
        lb_CourseName.text = plan.courseTitle;//本身放课程名字的label
        // Wrapped line count is the rendered height over one line's pitch, truncated: with
        // fontSize 24 and spacingY 6, a label 90 high gives n = 3.
        int n = (int)(lb_CourseName.localSize.y / (lb_CourseName.fontSize + lb_CourseName.spacingY));
        if (n <= 1)//判断第一句话不成立
        {

        }
        else
        {
            Vector3 pos = lb_CourseName.transform.localPosition;
            // The label moves down by half its extra height, (3 - 1) * 30 / 2 = 30 for n = 3,
            // while the full 60 goes into yChangeCount.
            lb_CourseName.transform.localPosition = new Vector3(pos.x, pos.y - (n-1)*(lb_CourseName.fontSize + lb_CourseName.spacingY)/2, pos.z);
            yChangeCount += (n-1) * (lb_CourseName.fontSize + lb_CourseName.spacingY);
        }
        Vector3 vec3 = progress.transform.localPosition;//本身进度条据上多少
        progress.transform.localPosition = new Vector3(vec3.x, vec3.y - yChangeCount, vec3.z);
        float d = Random.Range(0, 101);
        // Only finished days count, so the current day is left out: day 4 of 10 gives (4 - 1) / 10
        // * 100 = 30, which is fillAmount 0.3 and a label ending in 30%.
        float t = (plan.currentDayIndex - 1f) / (plan.dayCount * 1f) * 100f;
        progress.transform.FindChild("Texture_LineGreen").GetComponent<UITexture>().fillAmount = t / 100;
        progress.GetComponentInChildren<UILabel>().text = "已完成 " + (int)t + "%";

        lb_PlanName.text = plan.planName;
        int p = (int)(lb_PlanName.localSize.y / (lb_PlanName.fontSize + lb_PlanName.spacingY));
        if (p <= 1) //判断第一句话不成立
        {
        }
        else
        {
            Vector3 pos = lb_PlanName.transform.localPosition;
            // Besides its own half shift, the plan label also drops by all the growth already
            // collected from the course label.
            lb_PlanName.transform.localPosition = new Vector3(pos.x, pos.y - (p-1) * (lb_PlanName.fontSize + lb_PlanName.spacingY) / 2 - yChangeCount, pos.z);
            yChangeCount += (p-1) * (lb_PlanName.fontSize + lb_PlanName.spacingY);
        }
        Vector3 pos0 = texture_Bg.transform.localPosition;
        // The background grows by the whole collected height and is moved down by half of it.
        texture_Bg.height += (int)yChangeCount;
        texture_Bg.transform.localPosition = new Vector3(pos0.x,pos0.y-yChangeCount / 2,pos0.z);
        // The card's total growth is taken off the static UIParentMy.itemY.
        UIParentMy.itemY -= yChangeCount;
    }
    /// <summary>
    /// 进入课程计划大场景
    /// </summary>
    public void GotoPlanDown()
    {   

        ParentCourseManage.GetInstance().planListPositionChange = 0;
        // Saves the Panel_My scroll position so the list can be restored on return; every value is
        // written before gotoScene runs.
        ParentCourseManage.GetInstance().myListPositionChange = GameObject.Find("Panel_My").GetComponent<UIPanel>().transform.localPosition.y; //回来的时候regresh
        ParentCourseManage.GetInstance().planEnter = 1;
        ParentCourseManage.GetInstance().currentPlanUuid = plan.uuid;
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Plan);
    }

    /// <summary>
    /// 进入方法详细信息的子场景
    /// </summary>
    public void GotoMethodDown()
    {
        ParentCourseManage.GetInstance().myListPositionChange = GameObject.Find("Panel_My").GetComponent<UIPanel>().transform.localPosition.y; //回来的时候regresh
        ParentMethodManager.getInstance().methodEnter = 1;
        ParentCourseManage.GetInstance().currentPlanUuid = plan.uuid;
        ParentMethodManager.getInstance().currentMethodID = plan.currentMethod.id;
        // Turns the day into a zero-based index, so day 4 becomes 3.
        UIParentPlanItem.touchIndex = plan.currentDayIndex - 1;
        // Only the empty string leads to the scene change, so a null url also takes the first
        // branch: the method is marked through CurrentMethodIsFinish and the first-page flag is
        // raised instead.
        if (plan.currentMethod.url != string.Empty)
        {
            ParentMethodManager.getInstance().CurrentMethodIsFinish();
            UIParentFirstPageManage.isDoPlan = true;
        }
        else
        {
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_MethodDetail);
        }
    }
}
