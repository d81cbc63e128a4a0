/*
 * Builds a vertical list of problem categories from ParentHallData.ProblemList and asks the server
 * for a fresh list, rebuilding when event "1" arrives. When a start test has produced a positive
 * result, an intro overlay is shown over the matching category's row until OnIntroNext clears that
 * result. Clicking an item stores its ID in ParentTestManager and opens the test-intro scene.
 */
using UnityEngine;

public class UIProblemList : MonoBehaviour
{
    public GameObject DragPanel;
    public GameObject ProblemItemPrefab;
    public UIFlowText flowText;
    public GameObject IntroPanel;
    public UISprite spriteIntroPanelBg;

    public GameObject IntroConfirmDown;
    public GameObject IntroConfirmUp;
    GameObject IntroConfirmGo;
    UISprite spriteIntroProblem;

    public static float PROBLEM_ITEM_WIDTH = 304;
    public static float PROBLEM_ITEM_SPACE = 13;
    public static int LIST_SIZE = 5;

    // Use this for initialization
    void Start()
    {
        // Keeps the screen from dimming while this list is open.
        Screen.sleepTimeout = (int)SleepTimeout.NeverSleep;
        ParentEventManager.Instance.AddEvent("1", problemListDataReturn);
        // Shows whatever data is already cached, so the list is not empty while the request is in
        // flight.
        refreshUI();
        NetTest.getClassifyList();
    }

    private void refreshUI() {
        refreshList();
        print("UIProblem testResult:" + ParentAppStartTest.getInstance().testResult);

        if (ParentAppStartTest.getInstance().testResult > 0) {
            IntroPanel.SetActive(true);
            initIntroUI();
        }
        else IntroPanel.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy() {
        Debug.Log("destroy");
        ParentEventManager.Instance.RemoveEvent("1", problemListDataReturn);
    }

    void refreshList()
    {
        print("refreshList..");
        int count = ParentHallData.getInstance().ProblemList.Length();
        // The items of an earlier refresh are removed first, so each refresh shows one set.
        foreach (UIProblemItem old in DragPanel.GetComponentsInChildren<UIProblemItem>())
        {
            DestroyImmediate(old.gameObject);
        }
        for (int i = 0; i < ParentHallData.getInstance().ProblemList.Length(); i++)
        {
            UIProblemItem item = NGUITools.AddChild(DragPanel, ProblemItemPrefab).GetComponent<UIProblemItem>();
            int id = ParentHallData.getInstance().ProblemList.keyList[i];
            string name = ParentHallData.getInstance().ProblemList.getValueByIndex(i);

            item.setProblem(i, id, name);
            UIEventListener.Get(item.gameObject).onClick = OnGameClick;

            Vector3 oriPos = item.transform.localPosition;
            // Rows stack downward from y = 650 by the sprite height plus 13; with a height of 100,
            // the row at index 2 sits at 650 - 226 = 424.
            item.transform.localPosition = new Vector3(oriPos.x, 650 - (item.uiSprite.height + PROBLEM_ITEM_SPACE) * i, oriPos.z);

        }
        flowText.show(ParentHallData.getInstance().FamousWordList);

        // IndexOf gives -1 for an unknown result, so no scroll happens; for index 7 the panel
        // moves by (7 - 5) × 317 = 634.
        if (ParentHallData.getInstance().ProblemList.keyList.IndexOf(ParentAppStartTest.getInstance().testResult) > LIST_SIZE - 1)
        {
            float toX = (ParentHallData.getInstance().ProblemList.keyList.IndexOf(ParentAppStartTest.getInstance().testResult) - LIST_SIZE) * (PROBLEM_ITEM_WIDTH + PROBLEM_ITEM_SPACE);
            DragPanel.GetComponent<UIScrollView>().MoveRelative(new Vector3(0, toX, 0));
        }
    }

    void OnGameClick(GameObject go)
    {
        int id = go.GetComponent<UIProblemItem>().ProblemID;
        print("选中的问题分类ID是：" + id);
        ParentTestManager.getInstance().currentTestId = "" + id;

        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TestIntro);
    }

    void initIntroUI()
    {
        if (ParentHallData.getInstance().ProblemList.Length() <= 0)
        {
            return;
        }

        // One-based row of the tested category, or 0 when the result is not in the list.
        int targetIndex = ParentHallData.getInstance().ProblemList.keyList.IndexOf(ParentAppStartTest.getInstance().testResult) + 1;

        // The mask sprite is picked by row number, capped at 5.
        spriteIntroPanelBg.spriteName = "蒙版-" + (targetIndex > 5 ? 5 : targetIndex);
        // Rows 1 to 3 use the upper confirm box and later rows use the lower one; only one of the
        // two is active.
        if (targetIndex > 3)
        {
            IntroConfirmDown.SetActive(true);
            IntroConfirmUp.SetActive(false);
            IntroConfirmGo = IntroConfirmDown;
        }
        else
        {
            IntroConfirmDown.SetActive(false);
            IntroConfirmUp.SetActive(true);
            IntroConfirmGo = IntroConfirmUp;
        }
        spriteIntroProblem = IntroConfirmGo.transform.FindChild("SpriteDes/SpriteProblem").GetComponent<UISprite>();
        spriteIntroProblem.spriteName = ParentHallData.getInstance().ProblemList.getValue(ParentAppStartTest.getInstance().testResult);
        float toY = 0;
        if (targetIndex <= 3)
        {
            // For example, row 2 puts the box at 250 - 317 = -67, row 4 at 38 and row 5 at -279;
            // rows beyond 5 reuse the row 5 position.
            toY = 250 - (targetIndex - 1) * (PROBLEM_ITEM_WIDTH + PROBLEM_ITEM_SPACE);
        }
        else if (targetIndex <= 5)
        {
			toY = 38 - (targetIndex - 4) * (PROBLEM_ITEM_WIDTH + PROBLEM_ITEM_SPACE);
        }
        else
        {
			toY = 38 - 1 * (PROBLEM_ITEM_WIDTH + PROBLEM_ITEM_SPACE);
        }
		
		Vector3 oriPos = IntroConfirmGo.gameObject.transform.localPosition;
		IntroConfirmGo.gameObject.transform.localPosition = new Vector3(oriPos.x, toY, oriPos.z);
    }

    public void OnIntroNext()
    {
        // Resetting the result to 0 stops the overlay from coming back on the next refresh.
        ParentAppStartTest.getInstance().testResult = 0;
        IntroPanel.SetActive(false);
    }

    private void problemListDataReturn(string strEvent,string args)
    {
        refreshUI();
    }
}
