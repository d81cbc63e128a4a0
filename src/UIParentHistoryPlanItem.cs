/*
 * Fills one plan row from a ParentsPlan and opens the plan scene when tapped. The row shows the
 * course name, the plan name in bold, and a wrapped grid of date chips, and the background and its
 * collider grow to fit them.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIParentHistoryPlanItem : MonoBehaviour 
{
    public UILabel lb_CourseName;
    public UILabel lb_PlanName;
    public UILabel lb_PlanDate;
    public GameObject dateItem;
    private float itemDateX;
    private float itemDateY;
    public GameObject itemDateLeft,itemDateRight;
    public UITexture texture_Bg;
    /// <summary>
    /// Position of the first date chip, which is placed under the lb_PlanDate child.
    /// </summary>
    private Vector3 vecDate = new Vector3(225.4f, -17, 0);
    private static float itemDateXChange = 124;
    private static float itemDateYChange = 65;
    ParentsPlan plan;
    void Start () {
	
	}

    public void SetContent(ParentsPlan plan)
    {
        // Date strings for this plan, kept in the static ParentsPlan.dateList by plan id.
        List<string> strList = ParentsPlan.dateList.getValue(plan.id);
        this.plan = plan;
        // Total extra height from wrapped labels and chip rows, added to the background at the
        // end.
        float dis_y = 0;
        lb_CourseName.text = plan.courseTitle;
        // A course name longer than one line pushes both labels below it down by the overflow.
        float courseNameDis = lb_CourseName.localSize.y - 1 * (lb_CourseName.fontSize + lb_CourseName.spacingY);
        if (courseNameDis>0)
        {
            dis_y = dis_y + courseNameDis;
            Vector3 vec = lb_PlanName.transform.localPosition;
            lb_PlanName.transform.localPosition = new Vector3(vec.x, vec.y - courseNameDis, vec.z);
            Vector3 vecplanDate = lb_PlanDate.transform.localPosition;
            lb_PlanDate.transform.localPosition = new Vector3(vecplanDate.x, vecplanDate.y - courseNameDis, vecplanDate.z);
        }
        lb_PlanName.text = UIUtil.LabelTextBold(plan.planName);
        float groupNameDis = lb_PlanName.localSize.y - 1 * (lb_PlanName.fontSize + lb_PlanName.spacingY);
        if (groupNameDis>0)
        {
            dis_y = dis_y + groupNameDis;
            Vector3 vecplanDate = lb_PlanDate.transform.localPosition;
            lb_PlanDate.transform.localPosition = new Vector3(vecplanDate.x, vecplanDate.y - groupNameDis, vecplanDate.z);
        }

        
        itemDateX = vecDate.x;
        itemDateY = vecDate.y;
        // Chips are laid left to right 124 units apart; once a chip is placed past itemDateRight,
        // the next one, if any, goes to a new row 65 units lower, starting at itemDateLeft.
        for (int i = 0; i < strList.Count; i++)
        {
            UIParentDateItem jScript = NGUITools.AddChild(transform.FindChild("lb_PlanDate").gameObject, dateItem).GetComponent<UIParentDateItem>();
            jScript.gameObject.SetActive(true);
            jScript.SetContent(strList[i] );
            jScript.transform.localPosition = new Vector3(itemDateX, itemDateY, vecDate.z);
            // No row is opened after the last chip, so an empty row adds no height.
            if (itemDateX > itemDateRight.transform.localPosition.x && i < strList.Count - 1)
            {
                // Each new row adds 65 to dis_y, so three rows of chips add 130.
                itemDateY = itemDateY - itemDateYChange;
                itemDateX = itemDateLeft.transform.localPosition.x;
                dis_y = dis_y + itemDateYChange;
            }
            else
            {
                itemDateX = itemDateX + itemDateXChange;
            }
        }
        texture_Bg.height = texture_Bg.height + (int)dis_y;
        // The collider takes the grown background's size plus 32 in height.
        texture_Bg.GetComponent<BoxCollider>().size = new Vector2(texture_Bg.localSize.x, texture_Bg.localSize.y + 32);
    }

    public void GoPlanDown()
    {
        // Records how the plan scene was entered and which plan it shows, before switching scenes.
        ParentCourseManage.GetInstance().planEnter = 2; 
        ParentCourseManage.GetInstance().currentPlanUuid = plan.uuid;
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Plan);
    }

}
