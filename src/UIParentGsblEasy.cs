/*
 * Drives the easy-mode question screen: it shows the current item's question and two choices,
 * records the chosen answer, reports it to the server and moves to the next item. On a first entry
 * with no current item, Start registers for event "109", requests the game list and builds the
 * screen when the reply arrives; otherwise it builds the screen at once. Both paths run initData
 * and then refreshUI. The ParentGameGsblManager singleton holds the current item, the index and
 * the first-entry flag, so initData must run before refreshUI each time the item changes.
 */
using UnityEngine;

public class UIParentGsblEasy : MonoBehaviour {

    public UILabel lblTitle;
    public UILabel lblChoise1;
    public UILabel lblChoise2;
    public GameObject goResult;
    public UISprite sptIsRight;
    public UILabel lblResult;
    public GameObject goFirstIn;
    public GameObject goNotFirstIn;
    public UILabel lblIndex;

    public UIToggle tglChoise1;
    public UIToggle tglChoise2;

    //当前切换的状态
    //0:选择难易度状态  1：通用问答状态   2：对应选择问答状态  3:对应选择错误回答状态
    private int toggleIndex;

    /// <summary>
    /// Item shown on screen; refreshUI reads its fields directly, so initData must set it first.
    /// </summary>
    private ParentGameGsblItemEasy currentData;

    // Use this for initialization
    void Start() {
        UIParentHeader.getInstance().setHeader(1, "光说不练假把式", true, "关闭", UIParentHeader.getInstance().closeGame);

        // The list is requested only when no item has been chosen yet, and the handler is
        // registered before the request is sent.
        if (ParentGameGsblManager.getInstance().isFirstIn && ParentGameGsblManager.getInstance().currentItem == null) {
            //第一次进来，需要先把数据拉下来；
            ParentEventManager.Instance.AddEvent("109", gameResultReturn);
            GameNetService.game7List(ParentMethodManager.getInstance().CurrentMethod.CurrentGameInfo.id);
        } else {
            initData();
            refreshUI();
        }

    }

    void OnDestroy() {
        Debug.Log("destroy");
        // Removes the same handler, so event "109" no longer reaches this screen once it is
        // destroyed.
        ParentEventManager.Instance.RemoveEvent("109", gameResultReturn);
    }

    // Update is called once per frame
    void Update() {

    }

    private void initData() {
        // Resetting to 0 hides the result panel until an answer is picked for the new item.
        toggleIndex = 0;
        //默认通用问题显示
        currentData = ParentGameGsblManager.getInstance().currentItem as ParentGameGsblItemEasy;
    }

    private void refreshUI() {

        //通用问题
        lblTitle.text = currentData.info.des;
        //选项1，2的答案
        lblChoise1.text = currentData.info.choice1;
        lblChoise2.text = currentData.info.choice2;

        // 0 means no choice has been made on this item; a pick sets 1 or 2, and the sprite then
        // depends on the item's IsRight.
        if (toggleIndex == 0) {
            //处于选择难易度状态 result对话框和选择对正确回答的选项按钮不可见
            goResult.SetActive(false);
        } else {
            //进入其他状态，result对话框可见
            goResult.SetActive(true);
            if (currentData.IsRight) {
                sptIsRight.spriteName = "选对对话框";
            } else {
                sptIsRight.spriteName = "选错对话框";
            }
            lblResult.text = UIUtil.LabelTextBold(currentData.result);

        }

        //是否第一次进来
        if (ParentGameGsblManager.getInstance().isFirstIn) {
            goFirstIn.SetActive(true);
            goNotFirstIn.SetActive(false);
        } else {
            goFirstIn.SetActive(false);
            goNotFirstIn.SetActive(true);
        }

        // Item indices start at 0, so index 2 is shown as 3.
        lblIndex.text = string.Empty + (currentData.index + 1);

    }

    public void OnToggleValueChange() {
        print("OnToggleValueChange");
        // Only the toggle that has just turned on goes further; a toggle turning off does nothing
        // here.
        if (UIToggle.current.value) {
            //用来区分a或者b对应的group组
            int group = UIToggle.current.group;
            print("group:" + group);
            //当前toggle的名字
            print("name:" + UIToggle.current.name);
            //当前toggle的value
            print("value:" + UIToggle.current.value);

            //把toggle对应的小答案显示出来(这里有可能会问题，因为我们的对应选择问答时默认不选中答案，但是如果到时候我们需要每次进来都为一个已选择答案的话那这段代码就不会有问题了)
            if (UIToggle.current.name == "ChoiseItem1") {
                toggleIndex = 1;
            } else if (UIToggle.current.name == "ChoiseItem2") {
                toggleIndex = 2;
            }

            // selectedIndex becomes 1 or 2, matching the toggle names; nextDown treats 0 as
            // unanswered.
            currentData.selectedIndex = toggleIndex;

            // Each pick, including a change of answer, is logged locally and sent to the server
            // before the panel refreshes.
            LogRecord.gameRecordLog_7_easy(currentData.id, "" + currentData.selectedIndex);

            GameNetService.game7EasyModeChose(ParentMethodManager.getInstance().CurrentMethod.CurrentGameInfo.id,
                                          currentData.id,
                                          "" + currentData.selectedIndex);

            //如果是对应选择问答 点一下就显示选中和选否答案对话框
            refreshUI();
        }
    }

    /// <summary>
    /// Switches to hard mode at its first item; currentItem must be set before the scene change
    /// because the hard screen reads it in Start.
    /// </summary>
    public void goOnDown() {
        //选择难易度内容
        ParentGameGsblManager.getInstance().currentIndex = 0;
        ParentGameGsblManager.getInstance().currentItem = ParentGameGsblManager.getInstance().hardModeList.getValueByIndex(ParentGameGsblManager.getInstance().currentIndex);
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameGsblHard);
    }

    public void nextDown() {
        print("#############nextDown.....");
        // selectedIndex 0 means no answer yet, so a tip is shown and the item stays.
        if (currentData.selectedIndex == 0) {
            //提示还未选择
            UIParentComfirm.instance.ShowTips("请先选择当前的选项", null);
            return;
        }

        // The manager advances first, then initData reads the new item; the toggles are cleared
        // last so the next item starts unselected, and that change does nothing here because the
        // toggle value is then false.
        ParentGameGsblManager.getInstance().nextEasyMode();
        initData();
        refreshUI();
        tglChoise1.Set(false);
        tglChoise2.Set(false);
    }

    public void backDown() {
        //选择难易度内容
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameGsblList);
    }

    //基本数据返回
    private void gameResultReturn(string strEvent, string args) {
        //第一次进来，第一个问题默认选中 MMA-2121应产品要求显示默认数据
        ParentGameGsblManager.getInstance().currentItem = ParentGameGsblManager.getInstance().easyModeList.getValueByIndex(ParentGameGsblManager.getInstance().currentIndex);

        // With currentItem taken from easyModeList at the stored index, the screen is built the
        // same way as on a later entry.
        initData();
        refreshUI();
    }
}
