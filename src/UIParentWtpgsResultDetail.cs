/*
 * Builds the answer review page for the Wtpgs game. Each entry of ParentGameWtpgsManager's
 * itemShowList becomes a prefab row under listContentGo, numbered from 1 and stacked downward, and
 * buttonGroup is then placed below the last row. The three public handlers leave the page: next
 * game in the method, replay the current game, or return to training info.
 */
using UnityEngine;

public class UIParentWtpgsResultDetail : MonoBehaviour
{

    public GameObject listContentGo;
    public GameObject listItemPrefab;

    public GameObject goDes;

    public GameObject buttonGroup;

    // Use this for initialization 
    void Awake()
    {
    }

    void Start()
    {
        UIParentHeader.getInstance().setHeader(1, "这个问题抛给谁？", true, "关闭", UIParentHeader.getInstance().closeGame);
        refreshUI();

        NetTest.GetGameList();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void refreshUI()
    {
        refreshList();
    }

    private void refreshList()
    {
        // parentTop holds the center y of the last placed element and steps down by half the new
        // height plus half the previous one, so centered elements meet edge to edge; with 592-high
        // rows the first center is 840-296=544 and the second 544-592=-48.
        int parentTop = 840;
        int lastHeight = 0;
        int item_height = 0;
        for (int i = 0; i < ParentGameWtpgsManager.getInstance().itemShowList.Count; i++)
        {
            ParentGameWtpgsItem item = ParentGameWtpgsManager.getInstance().itemShowList[i];
            GameObject gameObject = NGUITools.AddChild(listContentGo, listItemPrefab);
            UIParentWtpgsResultDetailItem controler = gameObject.GetComponent<UIParentWtpgsResultDetailItem>();
            controler.setData(item, i + 1);
            Vector3 v = controler.transform.localPosition;
            // The row height is fixed here rather than measured from the prefab, so a prefab of
            // another height would overlap or leave gaps.
            item_height = 592;
            parentTop -= item_height / 2 + lastHeight / 2;

            controler.transform.localPosition = new Vector3(v.x, parentTop, v.z);
            lastHeight = item_height;
        }
        // The button group's height is read from its BoxCollider and truncated to int; with an
        // empty list lastHeight is still 0, so the group is centered at 840 minus half its height.
        item_height = (int)buttonGroup.gameObject
            .GetComponent<BoxCollider>().size.y;
        parentTop -= item_height / 2 + lastHeight / 2;
        Vector3 vv = buttonGroup.transform.localPosition;
        buttonGroup.transform.localPosition = new Vector3(vv.x, parentTop, vv.z);
        lastHeight = item_height;
    }

    public void NextDown()
    {
        ParentGameManager.getInstance().startNextGameInMethod();
    }

    public void RedoDown()
    {
        // Replays the current game by passing its type to startGameByID.
        ParentGameManager.getInstance().startGameByID(ParentMethodManager.getInstance().CurrentMethod.CurrentGameInfo.type);
    }

    public void ReturnDown()
    {
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TrainingInfo);
    }
}
