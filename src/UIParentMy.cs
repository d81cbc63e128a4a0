/*
 * Builds the "my" page: a greeting line and the list of the user's subscribed plans. Start records
 * layout values from the templates, shows the greeting and requests all subscriptions. The reply,
 * raised as the MYCOURSEBACK event, lays out the list. Items are stacked using the static itemY,
 * and the history-plan button is pushed down when the list runs past -823.1. The static isNew
 * flag, flipped by NewOrOld, picks between two item styles for plans not in progress and keeps its
 * value across the scene reload that NewOrOld starts.
 */
using System;
using System.Text;
using UnityEngine;

public class UIParentMy : MonoBehaviour
{
    public UISprite spr_HeadImage;
    public UILabel lb_Hello;

    public GameObject infoContent;
    public GameObject gotoFirstPageWithoutBgItem;//没进展时，“去首页”item
    public GameObject gotoFirstPageItem;//去首页item
    public GameObject subscription_FinishItem;//已完成item
    public GameObject subscriptionItem;//课程item
    public GameObject subscription_IsDoItemOld;
   
    public GameObject setButton;
    public UIButton btn_HistoryPlan;

    /// <summary>
    /// Static running y for the next item. Start resets it from the template's y before any layout.
    /// </summary>
    public static float itemY;
    static float height_ItemToItem;
    static float itemHeight;
    static float historyPlanY;
    public UITexture texture_Bg;
    
    // Use this for initialization
    void Start()
    {
        UIParentHeader.getInstance().setHeader(0, null, true, null, null);
        NetTest.AllSubscriptionCourseRequest("0");

        itemY = subscriptionItem.transform.localPosition.y;
        itemHeight =
            subscriptionItem.transform.FindChild("Texture_Bg").GetComponent<UITexture>().height;
        height_ItemToItem = 26.7f;
        historyPlanY = btn_HistoryPlan.transform.localPosition.y;
        // The button stays hidden until the list has been laid out.
        btn_HistoryPlan.gameObject.SetActive(false);

        subscriptionItem.SetActive(false);

        RefreshUI();

        ParentEventManager.Instance.AddEvent(ParentConstData.EventNames.MYCOURSEBACK, MyCourseBackReturn);
        ParentEventManager.Instance.AddEvent("1010", MethodIsFinishReturn);
        UIEventListener.Get(setButton).onClick = GotoSetPage;

    }
    void OnDestroy()
    {
        ParentEventManager.Instance.RemoveEvent(ParentConstData.EventNames.MYCOURSEBACK, MyCourseBackReturn);
        ParentEventManager.Instance.RemoveEvent("1010", MethodIsFinishReturn);

    }

    static bool isNew = true;

    /// <summary>
    /// 刷新ui
    /// </summary>
    void RefreshUI()
    {
        string greeting;
        // From hour 12 on, the afternoon greeting is used; earlier hours get the morning one.
        if (DateTime.Now.Hour >= 12)
        {
            greeting = "下午好，";
        }
        else
            greeting = "上午好，";

        // Name choice, in order: the baby's nickname plus mother or father (ParentSex 0 gives
        // mother), then the user's nickname, then Name masked to its first 3 characters and the 2
        // starting at index 9. Example: an 11-character Name keeps characters 0–2 and 9–10.
        if (ParentUser.getInstance().BabyNickName != string.Empty)
        {
            greeting += ParentUser.getInstance().BabyNickName;
            if (ParentUser.getInstance().ParentSex == 0)
            {
                greeting += "妈妈";
            }
            else
            {
                greeting += "爸爸";
            }
        }
        else if (ParentUser.getInstance().nickName != string.Empty)
        {
            greeting += ParentUser.getInstance().nickName;
        }
        else
        {
            string name = ParentUser.getInstance().Name;
            greeting += name.Substring(0, 3) + "******" + name.Substring(9, 2);
        }

        // Over a weighted length of 19, only the last character is swapped for an ellipsis, so the
        // character count stays the same.
        lb_Hello.text = GetLength(greeting) > 19f
            ? greeting.Substring(0, greeting.Length - 1) + "…"
            : greeting;
    }

    /// <summary>
    /// Weighted display length. ASCIIEncoding turns every non-ASCII character into byte 63 ('?'),
    /// which counts 1.5, and every other byte counts 1, so a literal '?' also counts 1.5. Example:
    /// "ab你好" gives 1 + 1 + 1.5 + 1.5 = 5.
    /// </summary>
    public static float GetLength(string str)
    {
        if (str.Length == 0)
        {
            return 0;
        }
        ASCIIEncoding ascii = new ASCIIEncoding();
        float j = 0;

        Byte[] bytestr = ascii.GetBytes(str); //按照ascii编码方式存储数字或字母

        for (int i = 0; i < bytestr.Length; i++) //遍历整个char数组，匹配出不同字符[ 存储空间不同 ]
        {
            if ((int)bytestr[i] == 63) //汉字
            {
                j = j + 1.5f;
            }
            else
            {
                j++;
            }
        }
        return j;
    }

    /// <summary>
    /// 我的课程返回
    /// </summary>
    private void MyCourseBackReturn(string strEvent, string args)
    {
        RefreshList();
    }
    void RefreshList()
    {
        // Restores the saved scroll position. The panel y is set to myListPositionChange and
        // clipOffset is lowered by the same amount, which keeps the content aligned.
        GetComponent<UIPanel>().transform.localPosition = new Vector3(0, ParentCourseManage.GetInstance().myListPositionChange, 0);
        Vector2 offset = GetComponent<UIPanel>().clipOffset;
        GetComponent<UIPanel>().clipOffset = new Vector2(offset.x, offset.y - ParentCourseManage.GetInstance().myListPositionChange);

        float starY = 2.7f;//开始的高度
        DictionaryList<string, ParentsPlan> allPlans = ParentCourseManage.GetInstance().allPlans;
        // With no plans, only the go-to-home item is shown, at y 2.7, together with the history
        // button.
        if (allPlans.Length() == 0)
        {
            GameObject itemObj = NGUITools.AddChild(infoContent, gotoFirstPageWithoutBgItem);
            itemObj.transform.localPosition = new Vector3(0, starY, 0);

            itemObj.SetActive(true);
            btn_HistoryPlan.gameObject.SetActive(true);
        }
        else
        {
            for (int i = 0; i < allPlans.Length(); i++)
            {
                if (allPlans.getValueByIndex(i).status == "1")//进展到一半的计划
                {
                    // If the first plan is in progress, a header item is added at y 237 above it.
                    // An in-progress plan at a later index gets no header.
                    if (i == 0)
                    {
                        starY = 237;
                        UIParentGotoFirstPageItem contentItem = NGUITools.AddChild(infoContent, gotoFirstPageItem).GetComponent<UIParentGotoFirstPageItem>();
                        contentItem.SetContent();
                        contentItem.transform.localPosition = new Vector3(0, starY, 0);
                        contentItem.gameObject.SetActive(true);
                    }
                    // Each subscription item moves itemY down by 26.7 plus the template's
                    // Texture_Bg height.
                    UIParentMySubscription itemObj = NGUITools.AddChild(infoContent, subscriptionItem).GetComponent<UIParentMySubscription>();
                    itemObj.gameObject.SetActive(true);

                    ParentsPlan p = allPlans.getValueByIndex(i);

                    Vector3 objPosition = itemObj.transform.localPosition;
                    itemObj.transform.localPosition = new Vector3(objPosition.x, itemY, objPosition.z);
                    // Placed before SetContent lowers itemY by this item's own extra text height.
                    itemObj.SetContent(p);
                    itemY -= (height_ItemToItem + itemHeight);
                }
                else
                {
                    if (isNew)
                    {
                        UIParentMySubscription itemObj = NGUITools.AddChild(infoContent, subscriptionItem).GetComponent<UIParentMySubscription>();
                        itemObj.gameObject.SetActive(true);

                        ParentsPlan p = allPlans.getValueByIndex(i);

                        Vector3 objPosition = subscriptionItem.transform.localPosition;
                        itemObj.transform.localPosition = new Vector3(objPosition.x, itemY, objPosition.z);
                        itemObj.SetContent(p);
                        itemY -= (height_ItemToItem + itemHeight);
                    }
                    else
                    {
                        // When isNew is false, plans not in progress use the older item style. It
                        // is filled before it is placed and activated.
                        UIParentMySubscription_IsDoItem itemObj =
                            NGUITools.AddChild(infoContent, subscription_IsDoItemOld).GetComponent<UIParentMySubscription_IsDoItem>();

                        ParentsPlan p = allPlans.getValueByIndex(i);
                        itemObj.SetContent(p);
                        itemObj.transform.localPosition = new Vector3(0, itemY, 0); ;

                        itemObj.gameObject.SetActive(true);
                        // Old-style items follow the same running y as the other items, stepping
                        // 421.
                        itemY -= 421;
                    }
                }
            }

            // When the list ends at or below -823.1, the history button moves down by the overrun
            // and scrolling is turned on. Example: itemY -900 moves the button down 76.9.
            if (itemY <= -823.1f)
            {
                btn_HistoryPlan.transform.localPosition = new Vector3(btn_HistoryPlan.transform.localPosition.x, btn_HistoryPlan.transform.localPosition.y - (-823.1f - itemY), btn_HistoryPlan.transform.localPosition.z);
                GetComponent<UIScrollView>().enabled = true;
            }
            else
                GetComponent<UIScrollView>().enabled = false;
            // The history button is shown after any non-empty list, whether or not it moved.
            btn_HistoryPlan.gameObject.SetActive(true);
        }
    }

    

    /// <summary>
    /// 进入设置页面
    /// </summary>
    public void GotoSetPage(GameObject go)
    {
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_infroSet);
    }
    /// <summary>
    /// 进入vip页面
    /// </summary>
    public void GotoVipInfo()
    {
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_VipInfo);
    }

    private void MethodIsFinishReturn(string strEvent, string args)
    {
        CommonUtil.gotoWebView(ParentMethodManager.getInstance().CurrentMethod.url);
    }

   
    public void NewOrOld()
    {
        // Flips the item style and reloads this scene. The static flag keeps its new value across
        // the reload, so the list is rebuilt in the other style.
        isNew = isNew ? false : true;
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_My);
    }

    /// <summary>
    /// 进入历史计划
    /// </summary>
    public void GoHistoryPlan()
    {
        ParentScenesManager.getInstance().gotoScene("parentHistoryPlan");
    }
}
