/*
 * Lists every course of one category chosen by the static UIParentFirstPageManage.type, where "1",
 * "2" or "3" picks the quality, faster or goods set from ParentCourseManage. Start either draws
 * straight from the cached set or requests the full course list and waits for event "20", whose
 * handler AllCourseReturn draws the page; OnDestroy removes that handler. RefreshUI sets the
 * header title, stretches the scroll background and clones one item per course under itemContent.
 */
using UnityEngine;

public class UIparentMoreCoursePage : MonoBehaviour
{
    public GameObject qualityCourse;
    public GameObject itemContent;
    public UITexture contentTexture;
    /// <summary>
    /// Both static flags force a fresh request for type "1" and are cleared once that request is
    /// sent.
    /// </summary>
    public static bool isFromSub1 = false;//是否从分类页面二级页面进入此页面
    public static bool isHaveDoPlan;//检查是否完成问题定位
    // Use this for initialization
    void Start()
    {
        // Tracks whether a reply is awaited, so the page draws now only when no request was made.
        bool isRequesting = false;
        if (UIParentFirstPageManage.type == "1")
        {
            // For type "1" the list is requested when the cached set is empty or either static
            // flag is set; types "2" and "3" request only when their set is empty.
            if (ParentCourseManage.GetInstance().allQualityCourse.Length() <= 0
                    || ParentCourseManage.GetInstance().allQualityCourse == null
                    || isFromSub1 || isHaveDoPlan) //检查标志位::从轻松阅读进入此界面
            {
                NetTest.allCourseRequest();//请求课程列表
                ParentEventManager.Instance.AddEvent("20", AllCourseReturn);
                isFromSub1 = false;
                isHaveDoPlan = false;
                isRequesting = true;
            }
        }
        else if (UIParentFirstPageManage.type == "2")
        {
            if (ParentCourseManage.GetInstance().allFasterCourse.Length() <= 0
                        || ParentCourseManage.GetInstance().allFasterCourse == null)
            {
                NetTest.allCourseRequest();//请求课程列表
                ParentEventManager.Instance.AddEvent("20", AllCourseReturn);
                isRequesting = true;
            }
        }
        else if (UIParentFirstPageManage.type == "3")
        {
            if (ParentCourseManage.GetInstance().allGoodsCourse.Length() <= 0
                    || ParentCourseManage.GetInstance().allGoodsCourse == null)
            {
                NetTest.allCourseRequest();//请求课程列表
                ParentEventManager.Instance.AddEvent("20", AllCourseReturn);
                isRequesting = true;
            }
        }
        if (!isRequesting)
        {
            RefreshUI();
        }
        //第一个页面：2.1.1.1问题定位
        //第二个页面：2.1.1.2轻松阅读
        //第三个页面:2.1.1.3案例详解
        LogRecord.courseListLog(UIParentFirstPageManage.type);
    }

    void OnDestroy()
    {
        ParentEventManager.Instance.RemoveEvent("20", AllCourseReturn);
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// 课程信息成功返回
    /// </summary>
    /// <param name="strEvent"></param>
    /// <param name="args"></param>
    void AllCourseReturn(string strEvent, string args)
    {
        // Draws from whatever ParentCourseManage holds when event "20" fires; the event arguments
        // are ignored.
        RefreshUI();
    }
    /// <summary>
    /// 刷新页面
    /// </summary>
    void RefreshUI()
    {
        // All three sets are read, but only the one matching type is drawn.
        DictionaryList<string, ParentQualityCourse> qualityCourseMoreCourse = ParentCourseManage.GetInstance().allQualityCourse;
        DictionaryList<string, ParentFasterCourse> fasterCourseMoreCouser = ParentCourseManage.GetInstance().allFasterCourse;
        DictionaryList<string, ParentGoodsCourse> goodsCourse = ParentCourseManage.GetInstance().allGoodsCourse;
        if (UIParentFirstPageManage.type == "1")
        {
            UIParentHeader.getInstance().setHeader(1, "问题定位，有的放矢", true, null, null);
            // Beyond six courses, each extra one adds 300 to the background height, so nine
            // courses add 900.
            if (qualityCourseMoreCourse.Length() > 6)
            {
                int add = qualityCourseMoreCourse.Length() - 6;
                contentTexture.height += add * 300;
            }
            for (int i = 0; i < qualityCourseMoreCourse.Length(); i++)
            {
                // Every category clones the same qualityCourse template and hands each course to
                // its setContent.
                UIParentCourseListItem item = NGUITools.AddChild(itemContent, qualityCourse).GetComponent<UIParentCourseListItem>();
                item.setContent(qualityCourseMoreCourse.getValueByIndex(i));
                item.gameObject.SetActive(true);
                // Rows step down 300 from y = -156, so row 2 sits at -756.
                item.transform.localPosition = new Vector3(5, -156 - i * 300, 1);
                //设置最后一个item显示不同的线
                if (i == qualityCourseMoreCourse.Length() - 1)
                {
                    item.transform.FindChild("line").gameObject.SetActive(false);
                }
            }
        }
        else if (UIParentFirstPageManage.type == "2")
        {
            UIParentHeader.getInstance().setHeader(1, "轻松阅读，掌握精髓", true, null, null);
            if (fasterCourseMoreCouser.Length() > 6)
            {
                int add = fasterCourseMoreCouser.Length() - 6;
                contentTexture.height += add * 300;
            }
            for (int j = 0; j < fasterCourseMoreCouser.Length(); j++)
            {
                UIParentCourseListItem item = NGUITools.AddChild(itemContent, qualityCourse).GetComponent<UIParentCourseListItem>();
                item.setContent(fasterCourseMoreCouser.getValueByIndex(j));
                item.gameObject.SetActive(true);
                // Here rows step by 295 while the background still grows by 300 per extra course;
                // row 2 sits at -746.
                item.transform.localPosition = new Vector3(5, -156 - j * 295, 1);
                //设置最后一个item显示不同的线
                if (j == fasterCourseMoreCouser.Length() - 1)
                {
                    item.transform.FindChild("line").gameObject.SetActive(false);
                }
            }
        }
        else if (UIParentFirstPageManage.type == "3")
        {
            UIParentHeader.getInstance().setHeader(1, "案例详解，由此及彼", true, null, null);
            if (goodsCourse.Length() > 6)
            {
                int add = goodsCourse.Length() - 6;
                contentTexture.height += add * 300;
            }
            for (int i = 0; i < goodsCourse.Length(); i++)
            {

                UIParentCourseListItem item = NGUITools.AddChild(itemContent, qualityCourse).GetComponent<UIParentCourseListItem>();
                item.setContent(goodsCourse.getValueByIndex(i));
                item.gameObject.SetActive(true);
                item.transform.localPosition = new Vector3(5, -156 - i * 295, 1);
                //设置最后一个item显示不同的线
                if (i == goodsCourse.Length() - 1)
                {
                    item.transform.FindChild("line").gameObject.SetActive(false);
                }
            }
        }
    }
}
