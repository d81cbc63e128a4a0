/*
 * Fills a finished-plan card with course and plan names cut to a fixed length. A tap opens the
 * plan scene, after the plan uuid and the list's scroll position are stored in ParentCourseManage.
 */
using UnityEngine;
/// <summary>
/// 课程计划的已完成项prefab下的脚本
/// </summary>
public class UIParentMySubscription_FinshItem : MonoBehaviour
{
    /// <summary>
    /// 课程计划的CourseTitle
    /// </summary>
    public UILabel lb_CourseName;
    /// <summary>
    /// 课程计划的planName
    /// </summary>
    public UILabel lb_PlanName;
    ParentsPlan plan;
	// Use this for initialization
	void Start () {
	
	}
    public void SetContent(ParentsPlan plan)
    {
        this.plan = plan;
        // A title over 25 characters keeps its first 24 plus an ellipsis, so a 30-character title
        // shows as 25 characters; a title of exactly 25 is kept whole.
        if (plan.courseTitle.Length > 25)
        {
            lb_CourseName.text = plan.courseTitle.Substring(0, 24) + "…";
        }
        else
        {
            lb_CourseName.text = plan.courseTitle;
        }
        if (plan.planName.Length > 19)
        {
            // Plan names follow the same rule with limit 19: the first 18 characters plus an
            // ellipsis.
            lb_PlanName.text = plan.planName.Substring(0, 18) + "…";
        }
        else
        {
            lb_PlanName.text = plan.planName;
        }
    }

    /// <summary>
    /// 进入课程计划大场景
    /// </summary>
    public void GotoPlanDown()
    {
        // Unlike the in-progress card, this handler leaves planEnter unset.
        ParentCourseManage.GetInstance().planListPositionChange = 0;
        ParentCourseManage.GetInstance().myListPositionChange = GameObject.Find("Panel_My").GetComponent<UIPanel>().transform.localPosition.y;//回来的时候regresh
        ParentCourseManage.GetInstance().currentPlanUuid = plan.uuid;
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Plan);
    }
}
