using UnityEngine;

/// <summary>
/// Lists every shown item with the player's recorded choice, plus counts of yes (1) and no (2)
/// answers. refreshList creates one row per item from listItemPrefab, stacks them downward, and
/// then places the button group below the last row. Next, redo and return buttons start the next
/// game, restart this game type, or go to the training info scene.
/// </summary>
public class UIParentFmlxResultDetail : MonoBehaviour
{
    public GameObject listContentGo;
    public GameObject listItemPrefab;
    public UILabel lblYesNum;
    public UILabel lblNoNum;
    public GameObject buttonGroup;

    // Use this for initialization
    void Start()
    {
        UIParentHeader.getInstance().setHeader(1, "你是这样的父母吗？", true, "关闭", UIParentHeader.getInstance().closeGame);
        refreshUI();
        NetTest.GetGameList();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void refreshUI()
    {
        lblYesNum.text = "" + ParentGameFmlxManager.getInstance().getChoiseItemNum(1);
        lblNoNum.text = "" + ParentGameFmlxManager.getInstance().getChoiseItemNum(2);
        this.refreshList();
    }

    /// <summary>
    /// Rows are stacked downward from y = 850, and each step down uses the height of the row above.
    /// A row with choice 1 takes 550 units and any other choice takes 858, which is 20 more than
    /// the collider heights set in UIParentFmlxResultDetailItem. For example, with two choice-1
    /// rows, they sit at 850 and 300 and the buttons at 300 − (550 + 70) = −320.
    /// </summary>
    private void refreshList()
    {
        int yPosi = 850;
        int lastHeight = 0;
        int curHeight = 0;
        for (int i = 0; i < ParentGameFmlxManager.getInstance().itemList_show.Count; i++)
        {
            ParentGameFmlxItem item = ParentGameFmlxManager.getInstance().itemList_show[i];
            // Every shown item must have an entry in progressList.
            int selectedIndex = ParentGameFmlxManager.getInstance().progressList.getValue(item.id);
            UIParentFmlxResultDetailItem go = NGUITools.AddChild(listContentGo, listItemPrefab).GetComponent<UIParentFmlxResultDetailItem>();
            go.setData(item, selectedIndex);
            Vector3 vector = go.transform.localPosition;
            yPosi -= lastHeight;
            go.transform.localPosition = new Vector3(vector.x, yPosi, vector.z);
            if (selectedIndex == 1)
            {
                curHeight = 550;
            }
            else
            {
                curHeight = 858;
            }
            lastHeight = curHeight;
        }
        yPosi -= lastHeight + 70;
        Vector3 v3 = this.buttonGroup.transform.localPosition;
        this.buttonGroup.transform.localPosition = new Vector3(v3.x, yPosi, v3.z);
    }

    public void NextDown()
    {
        ParentGameManager.getInstance().startNextGameInMethod();
    }

    public void RedoDown()
    {
        ParentGameManager.getInstance().startGameByID(ParentMethodManager.getInstance().CurrentMethod.CurrentGameInfo.type);
    }

    public void ReturnDown()
    {
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TrainingInfo);
    }
}
