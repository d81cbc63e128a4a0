/*
 * Runs the question-by-question screen of this game, keeping all game state in
 * ParentGameFmlxManager. Awake initializes the manager before Start sends the content request.
 * Start subscribes gameContentReturn to event "201" and gameResultReturn to event "101"; OnDestroy
 * removes both so handlers don't outlive the screen. A yes or no press records choice 1 or 2 for
 * the current item, logs it, and then moves to the next item. On the last item it submits the
 * progress string, and the "101" handler opens the result scene in mode 1.
 */
using UnityEngine;

public class UIParentFmlx : MonoBehaviour
{
    public UILabel lblIndex;
    public UILabel lblContent;
    public GameObject goTips;
    public GameObject goYesTips;
    public GameObject goNoTips;

    public UILabel lblTipsYes;
    public UILabel lblTipsNo;

    public UIProgressIndex progressIndex;

    public UIButton btnPre;
    public UIButton btnNext;
	// Use this for initialization
	void Awake ()
    {
        ParentGameFmlxManager.getInstance().init();
    }

    // Use this for initialization
    void Start()
    {
        UIParentHeader.getInstance().setHeader(1, "你是这样的父母吗？", true, "关闭", UIParentHeader.getInstance().closeGame);
       
        GameNetService.game1Content(ParentMethodManager.getInstance().CurrentMethod.CurrentGameInfo.id, null);
        ParentEventManager.Instance.AddEvent("201", gameContentReturn);
        ParentEventManager.Instance.AddEvent("101", gameResultReturn);
    }

    void OnDestroy()
    {
        Debug.Log("destroy");
        ParentEventManager.Instance.RemoveEvent("201", gameContentReturn);
        ParentEventManager.Instance.RemoveEvent("101", gameResultReturn);
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    /// <summary>
    /// The question number shown is 1-based (index 0 shows "1"). The previous and next buttons are
    /// shown only when the manager allows moving that way.
    /// </summary>
    private void refreshUI()
    {
        goTips.SetActive(false);
        lblIndex.text = "" + (ParentGameFmlxManager.getInstance().CurrentItem.index + 1);
        lblContent.text = UIUtil.LabelTextBold(ParentGameFmlxManager.getInstance().CurrentItem.content);
        progressIndex.Index = ParentGameFmlxManager.getInstance().CurrentItem.index;
        btnPre.gameObject.SetActive(ParentGameFmlxManager.getInstance().canPre());
        btnNext.gameObject.SetActive(ParentGameFmlxManager.getInstance().canNext());
    }

    public void preBtnDown()
    {
        ParentGameFmlxManager.getInstance().preItem();
        refreshUI();
    }

    public void nextBtnDown()
    {
        ParentGameFmlxManager.getInstance().nextItem();
        refreshUI();
    }

    /// <summary>
    /// Records choice 1 under the current item's id before overDown possibly moves to a new item,
    /// so it is saved against the item that was answered.
    /// </summary>
    public void yesBtnDown()
    {
        ParentGameFmlxManager.getInstance().setProgress(ParentGameFmlxManager.getInstance().CurrentItem.id, 1);
        LogRecord.gameRecordLog_1(ParentGameFmlxManager.getInstance().CurrentItem.id, "" + 1);
        overDown();
    }

    /// <summary>
    /// Same as yesBtnDown but records choice 2.
    /// </summary>
    public void noBtnDown()
    {
        ParentGameFmlxManager.getInstance().setProgress(ParentGameFmlxManager.getInstance().CurrentItem.id, 2);
        LogRecord.gameRecordLog_1(ParentGameFmlxManager.getInstance().CurrentItem.id, "" + 2);
        overDown();
    }

    /// <summary>
    /// Shows either the positive or the negative tip panel and hides the other. choiseNum 1 means
    /// positive and any other value means negative. The value is also saved as the item's progress.
    /// </summary>
    private void showTips(int choiseNum)
    {
        goTips.SetActive(true);
        goYesTips.SetActive(false);
        goNoTips.SetActive(false);
        if (choiseNum == 1)
        {
            goYesTips.SetActive(true);
            lblTipsYes.text = "此时你的心里情绪是支持[8dff72]正向[-]的\r\n例如：" + ParentGameFmlxManager.getInstance().CurrentItem.tipsYes;
        }
        else
        {
            goNoTips.SetActive(true);
            lblTipsNo.text = "此时你的心里情绪是支持[b73f1d]负向[-]的\r\n例如：" + ParentGameFmlxManager.getInstance().CurrentItem.tipsNo;
        }
        ParentGameFmlxManager.getInstance().setProgress(ParentGameFmlxManager.getInstance().CurrentItem.id, choiseNum);
    }

    /// <summary>
    /// On the last item, sends the collected progress string to the server rather than advancing.
    /// The scene change happens only when event "101" arrives.
    /// </summary>
    public void overDown()
    {
        if (ParentGameFmlxManager.getInstance().isLastItem())
        {
            string str = ParentGameFmlxManager.getInstance().getProgressContent();
            print("结束了，显示结果页面" + str);
            GameNetService.game1Result(ParentMethodManager.getInstance().CurrentMethod.CurrentGameInfo.id, str);
        }
        else
        {
            ParentGameFmlxManager.getInstance().newItem();
            refreshUI();
        }
    }

    /// <summary>
    /// Sets the progress indicator to nine steps before the first draw of the current item.
    /// </summary>
    void gameContentReturn(string strEvent, string args)
    {
        progressIndex.length = 9;
        refreshUI();
    }

    void gameResultReturn(string strEvent, string args)
    {
        UIParentFmlxResult.PageMode = 1;
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameFmlxResult);
    }
}
