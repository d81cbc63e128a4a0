/*
 * Shows the subscription history. Start requests every subscribed course and registers for
 * MYCOURSEBACK. When that event fires, RefreshList copies the plans, adds one item per plan below
 * the previous one starting at the template's position, and turns on scrolling once the items
 * reach past a fixed bottom.
 */
using UnityEngine;

public class UIParentHistoryPlan : MonoBehaviour
{

    public GameObject itemHistoryPlan;
    public GameObject itemHistoryPlanList;
    /// <summary>
    /// Static running y for the next item, reset to the template's y at the start of each refresh.
    /// </summary>
    public static float itemHistoryPlanY;
    //item的初始位置
    private Vector3 vecItem;


    public UIScrollView scrollView;

    private static float itemYChange = 378;

    // Use this for initialization
    void Start()
    {
        NetTest.AllSubscriptionCourseRequest("1");

        UIParentHeader.getInstance().setHeader(1, "历史订阅", true);

        vecItem = itemHistoryPlan.transform.localPosition;

        ParentEventManager.Instance.AddEvent(ParentConstData.EventNames.MYCOURSEBACK, MyCourseBackReturn);
    }
    void OnDestroy()
    {
        ParentEventManager.Instance.RemoveEvent(ParentConstData.EventNames.MYCOURSEBACK, MyCourseBackReturn);
    }
    #region 刷新数据
    void MyCourseBackReturn(string strEvent, string args)
    {

        RefreshList();
   
    }
    void RefreshList()
    {
        itemHistoryPlanY = vecItem.y;
        // The plans are first copied into a new list keyed by plan id, and the items are built
        // from that copy.
        DictionaryList<string, ParentsPlan> courseList = new DictionaryList<string, ParentsPlan>();
        for (int i = 0; i < ParentCourseManage.GetInstance().allPlans.Length(); i++)
        {
            ParentsPlan tempParentsPlan1 = ParentCourseManage.GetInstance().allPlans.getValueByIndex(i);
            courseList.Add(tempParentsPlan1.id, tempParentsPlan1);
        }
        for (int i = 0; i < courseList.Length(); i++)
        {
            ParentsPlan tempParentsPlan1 = courseList.getValueByIndex(i);
            UIParentHistoryPlanItem tempPlanItem = NGUITools.AddChild(itemHistoryPlanList, itemHistoryPlan).GetComponent<UIParentHistoryPlanItem>();
            tempPlanItem.gameObject.SetActive(true);
            tempPlanItem.transform.localPosition = new Vector3(vecItem.x, itemHistoryPlanY, vecItem.z);
            tempPlanItem.SetContent(tempParentsPlan1);
            // Each next item sits below the current one by its background height plus a 26 gap.
            // Example: start y 0 and a background of 352 place the next item at -378.
            itemHistoryPlanY -= (tempPlanItem.transform.FindChild("Texture_Bg").GetComponent<UITexture>().height + 26);
            // Checked after every item, so the last item decides the result. Scrolling is on once
            // the next y plus 26 falls below -1135.
            if (itemHistoryPlanY + 26 < -1135)
            {
                scrollView.enabled = true;
            }
            else
            {
                scrollView.enabled = false;
            }
        }
    }

    #endregion
}
