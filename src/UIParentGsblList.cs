using UnityEngine;

/// <summary>
/// Lists the items for the stored mode, easy or hard, using data loaded by the game7List request.
/// Start registers for event "109" and sends the request; the reply sets dataLoaded and builds the
/// list for ParentGameGsblManager's mode. The mode toggles rebuild the list only after that. Before
/// it, they are forced to match the stored mode instead of changing it.
/// </summary>
public class UIParentGsblList : MonoBehaviour {

    public GameObject listContentGo;
    public GameObject listItemPrefab;

    /// <summary>
    /// Stays false until event "109" arrives; toggle changes before then leave the mode and the
    /// list unchanged.
    /// </summary>
    private bool dataLoaded;

    void Awake() {
        print("..........awake..");
        dataLoaded = false;
    }

    // Use this for initialization
    void Start() {
        UIParentHeader.getInstance().setHeader(1, "光说不练假把式", true, "关闭", UIParentHeader.getInstance().closeGame);

        print("..........start..");
        ParentEventManager.Instance.AddEvent("109", gameResultReturn);
        GameNetService.game7List(ParentMethodManager.getInstance().CurrentMethod.CurrentGameInfo.id);
    }

    void OnDestroy() {
        Debug.Log("destroy");
        ParentEventManager.Instance.RemoveEvent("109", gameResultReturn);
    }

    /// <summary>
    /// 刷新easyList
    /// </summary>
    private void refreshEasyList() {

        // Nothing is built until the manager holds the easy list.
        if (ParentGameGsblManager.getInstance().easyModeList == null) {
            return;
        }

        // Old rows are removed before new ones are added, so switching modes does not stack rows.
        clearList();

        int iHeight = 0;
        DictionaryList<string, ParentGameGsblItemEasy> list = ParentGameGsblManager.getInstance().easyModeList;

        for (int i = 0; i < list.Length(); i++) {
            ParentGameGsblItemEasy data = list.getValueByIndex(i);

            UIParentGsblListItem tempItem = NGUITools.AddChild(listContentGo, listItemPrefab).GetComponent<UIParentGsblListItem>();
            // Rows are numbered from 1, while the loop index starts at 0.
            tempItem.setContent(i + 1, data);

            //每个按钮的间距都是22
            Vector3 tempPos = tempItem.transform.localPosition;
            iHeight = tempItem.GetComponent<UISprite>().height;
            // Rows stack downward from y 970, each taking its height plus a 22 gap: with a height
            // of 100, row 0 sits at 970, row 1 at 848 and row 2 at 726.
            tempItem.transform.localPosition = new Vector3(tempPos.x, 970 - (iHeight + 22) * i, tempPos.z);

        }

    }

    /// <summary>
    /// 刷新hardList
    /// </summary>
    private void refreshHardList() {

        if (ParentGameGsblManager.getInstance().hardModeList == null) {
            return;
        }

        clearList();

        int iHeight = 0;
        DictionaryList<string, ParentGameGsblItemHard> list = ParentGameGsblManager.getInstance().hardModeList;

        for (int i = 0; i < list.Length(); i++) {
            ParentGameGsblItemHard data = list.getValueByIndex(i);

            UIParentGsblListItem tempItem = NGUITools.AddChild(listContentGo, listItemPrefab).GetComponent<UIParentGsblListItem>();
            tempItem.setContent(i + 1, data);

            //每个按钮的间距都是22
            Vector3 tempPos = tempItem.transform.localPosition;
            iHeight = tempItem.GetComponent<UISprite>().height;
            // Same layout as the easy list: 970 minus (height + 22) times the row index.
            tempItem.transform.localPosition = new Vector3(tempPos.x, 970 - (iHeight + 22) * i, tempPos.z);

        }

    }

    //清空当前list列表
    private void clearList() {
        UIParentGsblListItem[] items = listContentGo.GetComponentsInChildren<UIParentGsblListItem>();
        foreach (UIParentGsblListItem item in items) {
            // DestroyImmediate removes rows at once instead of at frame end, so the rows added
            // right after are not mixed with old ones.
            DestroyImmediate(item.gameObject);
        }

    }

    //根据mode刷新
    private void refreshList() {
        // Any mode value other than "EasyMode" shows the hard list.
        if (ParentGameGsblManager.getInstance().mode == "EasyMode") {
            refreshEasyList();
        } else {
            refreshHardList();
        }

    }

    public void OnToggleValueChange() {

        if (!dataLoaded) {
            // Before data arrives, the toggle for the stored mode is checked: the first child
            // toggle for easy, the second for hard.
            UIToggle[] toggles = GetComponentsInChildren<UIToggle>();
            if (ParentGameGsblManager.getInstance().mode == "EasyMode") {
                toggles[0].Set(true);
            } else {
                toggles[1].Set(true);
            }
        }
        print("OnToggleValueChange");
        // Only the toggle that is turning on acts.
        if (UIToggle.current.value) {
            //强制不能取消
            UIToggle.current.Set(true);
            //用来区分a或者b对应的group组
            int group = UIToggle.current.group;
            print("group:" + group);

            //当前toggle的名字
            print("name:" + UIToggle.current.name);
            //当前toggle的value
            print("value:" + UIToggle.current.value);

            //改变mode状态
            if (UIToggle.current.name == "EasyMode") {
                // The mode changes only after loading, so toggle events at startup cannot
                // overwrite the stored mode.
                if (dataLoaded) {
                    ParentGameGsblManager.getInstance().mode = "EasyMode";
                }
            } else {
                if (dataLoaded) {
                    ParentGameGsblManager.getInstance().mode = "HardMode";
                }
            }
            //UI界面展示

            print("..............................1");

            if (dataLoaded) {
                refreshList();
            }
        }
    }

    //基本数据反馈
    private void gameResultReturn(string strEvent, string args) {
        print("..............................2");

        // Set before refreshList so that later toggle changes switch the mode and rebuild the
        // list.
        dataLoaded = true;

        refreshList();
    }

}
