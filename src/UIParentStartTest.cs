/*
 * Runs a paged questionnaire backed by ParentAppStartTest. gotoPage shows the first, middle or
 * last page controls for the current page type, then rebuilds that page's question items. Start
 * requests the classify list and listens for event "3". SubmitDown computes and stores the result,
 * sets guide to 1 and sends it. The "3" reply moves on to the problems scene.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class UIParentStartTest : MonoBehaviour
{
    public GameObject pageGo;

    public GameObject TestItemPrefab;
    public GameObject firstGo;
    public GameObject lastGo;
    public GameObject commonGo;

    public UILabel lblPage;

    /// <summary>
    /// Not range-checked here; the page controls gotoPage shows decide which of Next and Pre is
    /// reachable.
    /// </summary>
    public int pageIndex;


    // Use this for initialization
    void Start()
    {
        pageGo.SetActive(true);
        pageIndex = 0;
        gotoPage();

        NetTest.getClassifyList();

        ParentEventManager.Instance.AddEvent("3", userInfoReturn);
    }

    // Update is called once per frame
    void Update()
    {

    }


    void OnDisable()
    {
        ParentEventManager.Instance.RemoveEvent("3", userInfoReturn);
    }


    void initPage()
    {
        GameObject go = pageGo.transform.FindChild("QuestionContainer").gameObject;

        List<ParentAppStartTestItem> list = ParentAppStartTest.getInstance().getItemListInPage(pageIndex);

        UIStartTestItem[] ss = go.GetComponentsInChildren<UIStartTestItem>();
        foreach (UIStartTestItem startTestItem in ss)
        {
            // Immediate destruction removes the old items before the new ones are added. A
            // deferred Destroy would leave both sets until the end of the frame.
            UnityEngine.Object.DestroyImmediate(startTestItem.gameObject);
        }
        for (int i = 0; i < list.Count; i++)
        {
            UIStartTestItem startTestItem = NGUITools.AddChild(go, TestItemPrefab).GetComponent<UIStartTestItem>();
            startTestItem.ItemID = list[i].itemID;
            startTestItem.BSelected = list[i].bSelected;
            Vector3 v3 = startTestItem.transform.localPosition;
            // Items stack downward 204 apart: y is 357, 153, -51 and so on.
            startTestItem.transform.localPosition = new Vector3(v3.x, 357 - 204 * i, v3.z);
        }

        // Shown one-based, e.g. pageIndex 1 of 5 reads "2/5".
        lblPage.text = (pageIndex + 1) + "/" + ParentAppStartTest.getInstance().pageCount;
    }


    public void NextPageDown()
    {
        pageIndex++;
        gotoPage();
    }

    public void PrePageDown()
    {
        pageIndex--;
        gotoPage();
    }

    public void SubmitDown()
    {
        int result = ParentAppStartTest.getInstance().getTestResult();
        ParentAppStartTest.getInstance().testResult = result;
        Debug.Log("结果是:" + ParentAppStartTest.getInstance().testResult + "_" + ParentHallData.getInstance().ProblemList.getValue(result));

        DictionaryList<string, string> p = new DictionaryList<string, string>();
        // guide is set locally before the update is sent, so the value reads 1 whatever the server
        // replies.
        ParentUser.getInstance().guide = 1;
        p.Add("guide", "" + ParentUser.getInstance().guide);
        NetTest.userInfoUpdate(p);
    }



    public void gotoPage()
    {
        // Page type 0 shows the first-page controls, 1 the middle ones and 2 the last-page
        // controls.
        firstGo.SetActive(ParentAppStartTest.getInstance().getPageType(pageIndex) == 0);
        commonGo.SetActive(ParentAppStartTest.getInstance().getPageType(pageIndex) == 1);
        lastGo.SetActive(ParentAppStartTest.getInstance().getPageType(pageIndex) == 2);

        initPage();
    }

    void userInfoReturn(string strEvent, string args)
    {
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Problems);
    }

}
