/*
 * Runs the Xnal emotion-word game. Once the word list is present, event "204" asks for round
 * content. When the content reply "203" arrives, the category toggles and word items are collected
 * and labelled and the round is drawn. The player picks a category, which enables that group's
 * words, then picks words. nextBtnDown checks the count the current difficulty needs, records the
 * choice, and then shows a stage-end panel, submits the final result, or moves to the next item.
 * The "103" result reply either shows the first-stage panel or opens the result scene. At
 * difficulty 3 the category step is skipped and every word is enabled through selecteType(0).
 */
using UnityEngine;
using System.Collections.Generic;

public class UIParentXnal : MonoBehaviour {

	public GameObject emotionWordsRoot;

	public GameObject emotionTypeRoot;

    //标题
    public UILabel lblTitle;

    //标题后的提示语
    public UISprite sptChoseTip;
    
    //当前序列号
    public UILabel lblIndex;

	public GameObject goChoseWord;

    //第二阶段结果画面
    public GameObject goResultDifficule1;

    //终结果画面
    public GameObject goResultDifficule2;

    //提问
    public GameObject goQuestion;

	/// <summary>
	/// Every word item under emotionWordsRoot, in hierarchy order; this order decides which
	/// EMOTION_WORDS entry each item shows.
	/// </summary>
	private UIParentXnalChoseItem[] emotionWordsAllList;

	/// <summary>
	/// Word items grouped by their group field, keyed by the category number that selecteType
	/// receives.
	/// </summary>
	private Dictionary<int,List<UIParentXnalChoseItem>> emotionWordsDic ;

	private UIToggle[] emotionTypeList;

	// Use this for initialization
	void Start () {
		UIParentHeader.getInstance().setHeader(1, "喜怒哀乐知多少？", true , "关闭", UIParentHeader.getInstance().closeGame);
		ParentEventManager.Instance. AddEvent("103" , gameResultReturn);
        ParentEventManager.Instance.AddEvent("203", gameContentReturn);
		ParentEventManager.Instance. AddEvent("204", gameWordListReturn);

        // The word list is requested while EMOTION_WORDS is null or empty; once it is loaded,
        // "204" is raised locally and content is asked for directly.
        if (ParentGameXnalManager.EMOTION_WORDS == null || ParentGameXnalManager.EMOTION_WORDS.Length == 0)
        {
            GameNetService.game3WordList(ParentMethodManager.getInstance().CurrentMethod.CurrentGameInfo.id);
        }
        else 
        { 	
            ParentEventManager.Instance.SendEvent("204", null);
        }
        // The manager's init() is called after the word-list or content request has been started.
        ParentGameXnalManager.getInstance().init();
		

        // The word panel stays hidden until a category is chosen.
        goChoseWord.SetActive(false);
	}

	private void OnDestroy() {
		Debug.Log("destroy");
        ParentEventManager.Instance.RemoveEvent("103" , gameResultReturn);
        ParentEventManager.Instance.RemoveEvent("203", gameContentReturn);
        ParentEventManager.Instance.RemoveEvent("204", gameWordListReturn);
	}

///<summary>刷新UI</summary>
    private void refreshUI() {
        goResultDifficule1.SetActive(false);
        goResultDifficule2.SetActive(false);
        clearEmotionType();
        clearEmotionWords();

		lblTitle.text = UIUtil.LabelTextBold(ParentGameXnalManager.getInstance().currentItem.title);

		// Difficulty 1 shows the single-choice tip sprite and every other difficulty shows the
		// double-choice one.
		if(ParentGameXnalManager.getInstance ().currentItem.difficulty == 1)
		{
			sptChoseTip.spriteName = "条幅2文字-单选";
		}
        else
		{
			sptChoseTip.spriteName = "条幅2文字-双选";
		}


        // The manager index is zero-based, so index 0 is displayed as 1.
        lblIndex.text = "例" + (ParentGameXnalManager.getInstance().index+1);

        // Difficulty 3 hides the question and category toggles and raises the word panel to y 300;
        // other difficulties keep it at the origin.
        if (ParentGameXnalManager.getInstance().currentItem.difficulty == 3)
		{
            goQuestion.SetActive(false);
            emotionTypeRoot.SetActive(false);
			goChoseWord.gameObject.transform.localPosition = new Vector3(0, 300, 0);

		}
		else
        {
            goQuestion.SetActive(true);
            emotionTypeRoot.SetActive(true);
			goChoseWord.gameObject.transform.localPosition = new Vector3(0,0,0);
		}

    }

	//初始化情绪分类
	private void initEmotionType()
	{
		// Only toggles active at this moment are collected, since GetComponentsInChildren skips
		// inactive objects by default.
		emotionTypeList = emotionTypeRoot.GetComponentsInChildren<UIToggle>();
	}

    //清除情绪分类选中状态
	private void clearEmotionType()
	{
		foreach(UIToggle toggle in emotionTypeList) {
			toggle.Set(false);
		}
		// Hiding the word panel here means a redraw always waits for a new category choice before
		// words are shown.
		goChoseWord.SetActive(false);
	}

    //清除所有具体情绪选中态
    private void clearEmotionWords()
    {
        // The shared selection count is reset together with the items, because the IsEnable setter
        // clears isSelected without touching the count.
        UIParentXnalChoseItem.ItemSelectedCount = 0;
		foreach(UIParentXnalChoseItem item in  emotionWordsAllList)
        {
            item.IsEnable = false;
            item.isSelected = false;
            item .refreshUI();
        }
    }



    //初始化情绪词语
    private void initEmotionWords()
    {
        // The panel is switched on temporarily because GetComponentsInChildren would skip word
        // items under an inactive panel; its previous state is restored afterwards.
        bool oldActive = goChoseWord.activeSelf;
		goChoseWord.SetActive(true);
		emotionWordsAllList = emotionWordsRoot.GetComponentsInChildren<UIParentXnalChoseItem>();
        for (int i = 0; i < emotionWordsAllList.Length; i++)
        {
            // Words are assigned by position, so EMOTION_WORDS needs at least as many entries as
            // there are word items or this throws IndexOutOfRangeException.
            emotionWordsAllList[i].transform.
                FindChild("LabelWord").GetComponent<UILabel>().text =UIUtil.LabelTextBold(ParentGameXnalManager.EMOTION_WORDS[i]);
        }


		// The dictionary is rebuilt on every content reply, so it always matches the items just
		// collected.
		emotionWordsDic = new Dictionary<int,List<UIParentXnalChoseItem>>();
		foreach(UIParentXnalChoseItem item in emotionWordsAllList)
		{
			if(emotionWordsDic.ContainsKey(item.group))
			{
				List<UIParentXnalChoseItem> itemList = emotionWordsDic[item.group];
				itemList.Add(item);
				emotionWordsDic[item.group] = itemList;
			}else{
				List<UIParentXnalChoseItem> itemList = new List<UIParentXnalChoseItem>();
				itemList.Add(item);
				emotionWordsDic[item.group] = itemList;
			}
		}

        goChoseWord.SetActive(oldActive);
    }
	
	// Update is called once per frame
	void Update () {
        
	}

	/// <summary>
	/// 选中情绪类型
	/// </summary>
	/// <param name="go">Go.</param>
	public void typeDown(GameObject go)
	{
		// The category is the last character of the clicked object's name, so "Type3" gives 3;
		// only single-digit categories can be read.
		int type = int.Parse(go.name.Substring(go.name.Length -1, 1));
		print("the selected type is :"+ type);
		selecteType(type);
	}

    public void selecteType(int type)
    { 
        // Choosing the category that is already selected does nothing, while category 0 (all
        // words) always resets the word panel.
        if(type == 0 || type != ParentGameXnalManager.getInstance ().selectedType)
		{
			ParentGameXnalManager.getInstance ().selectedType = type;
            goChoseWord.SetActive(true);
			// Every word is first disabled and cleared, so only the chosen group's words end up
			// enabled.
			clearEmotionWords();

			List<UIParentXnalChoseItem> itemList = null;
			if (type != 0) {
				// A category with no word items in its group throws KeyNotFoundException.
				itemList = emotionWordsDic [type];
			} else {
				itemList = new List<UIParentXnalChoseItem> (emotionWordsAllList);
			}

			foreach (UIParentXnalChoseItem item in itemList) {
				item.IsEnable = true;
                item.isSelected = false;
                // Difficulty 1 puts the enabled words in single-choice mode and every other
                // difficulty allows several, capped by each item's maxSelecteNum.
                if (ParentGameXnalManager.getInstance().currentItem.difficulty == 1)
				{
                    item.isSingleMode = true;
				}
				else if (ParentGameXnalManager.getInstance().currentItem.difficulty == 2)
				{
                    item.isSingleMode = false;
				}
				else
				{
                    item.isSingleMode = false;
				}
			}
			// All items are redrawn, so words outside the chosen group show their grey state.
			foreach (UIParentXnalChoseItem item in emotionWordsAllList) {
				item.refreshUI();
			}
		}
    }

	/// <summary>
	/// 下一个
	/// </summary>
	public void nextBtnDown()
	{
        //选中情绪
		int type = ParentGameXnalManager.getInstance().selectedType;
        //选中情绪词列表
		List<int> selectList = getSelectedWords();

        // Only enabled and selected words count, so words left selected in a disabled group are
        // ignored.
        if (selectList.Count <= 0)
        {
            UIParentComfirm.instance.ShowTips("请选择情绪和具体情绪词语",null);
            print("没有选择");
            return;
        }

        // Difficulties 2 and 3 need at least two words and difficulty 1 needs at least one; the
        // upper limit is kept by the word items themselves.
        if (ParentGameXnalManager.getInstance().currentItem.difficulty == 2 && selectList.Count < 2)
	    {
			UIParentComfirm.instance.ShowTips("请选择两个具体情绪词语", null);
			return;
	    }
	    else if (ParentGameXnalManager.getInstance().currentItem.difficulty == 3 && selectList.Count < 2)
	    {
			UIParentComfirm.instance.ShowTips("请选择两个具体情绪词语", null);
			return;
	    }

        ParentGameXnalManager.getInstance().setClick(type, selectList);
        // The server log is given the manager's own difficulty, which nextDifficult raises and
        // which can differ from the current item's difficulty.
        ParentGameXnalManager.getInstance().serverRecordLod(type, ParentGameXnalManager.getInstance().difficulty, selectList);
        // Only the first matching branch runs; when a stage panel is shown, next() is not called
        // here, and nextDifficult advances once the player continues.
        if(ParentGameXnalManager.getInstance().isFistStepOver())
        {
            goResultDifficule1.SetActive(true);
        }
        else if (ParentGameXnalManager.getInstance().isSecondStepOver())
        {
            goResultDifficule2.SetActive(true);
        }
        else if (ParentGameXnalManager.getInstance().isOver())
        {
            print("结束啦，回家收衣服啦....");
            string content = ParentGameXnalManager.getInstance().getProgressContent();
            print("结束了，显示结果页面" + content);
            // The final result goes to the server, and its reply arrives as event "103".
            GameNetService.game3Result(ParentMethodManager.getInstance().CurrentMethod.CurrentGameInfo.id,content);          
        }
        else
        {
            ParentGameXnalManager.getInstance().next();
            // The shared count is reset before the redraw, so the next item starts with no
            // selections.
            UIParentXnalChoseItem.ItemSelectedCount = 0;
            refreshUI();
            //如果是第三轮情绪全选中
            if (ParentGameXnalManager.getInstance().currentItem.difficulty == 3)
            {
                selecteType(0);
            }
        }
	}

    /// <summary>
    /// 获取选中的情绪词语
    /// </summary>
    /// <returns>The select range.</returns>
	public List<int> getSelectedWords()
    {
		// IDs come back in hierarchy order, not in the order they were clicked.
		List<int> list = new List<int>();
		foreach(UIParentXnalChoseItem item in emotionWordsAllList)
        {
            if (item.IsEnable && item.isSelected)
            {
				list.Add(item.itemID);
            }
        }
        return list;
    }

	/// <summary>
	/// 游戏结果返回
	/// </summary>
	/// <param name="strEvent">String event.</param>
	/// <param name="args">Arguments.</param>
	private void gameResultReturn(string strEvent, string args)
	{
		// When the manager is still at difficulty 1 the first-stage panel is shown; otherwise
		// PageMode is set to 1 before the result scene opens.
		if (ParentGameXnalManager.getInstance().difficulty == 1)
		{
            goResultDifficule1.SetActive(true);
		}
		else
		{
			UIParentXnalResult.PageMode =1;
			ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameXnalResult);
		}
	}

    /**
	 * Func:获取下一轮数据
	 */
    private void gameContentReturn(string strEvent, string args)
	{
		// Toggles and words must be collected before refreshUI, which clears both lists.
		initEmotionType();
		initEmotionWords();
		UIParentXnalChoseItem.ItemSelectedCount = 0;
		refreshUI();

		//如果是第三轮情绪全选中
		if (ParentGameXnalManager.getInstance().currentItem.difficulty == 3)
		{
			selecteType(0);
		}
	}
	/// <summary>
	/// 游戏词列表返回
	/// </summary>
	/// <param name="strEvent">String event.</param>
	/// <param name="args">Arguments.</param>
	private void gameWordListReturn(string strEvent, string args)
	{
		// Content is requested with a null second argument, and the reply comes back as "203".
		GameNetService.game3Content(ParentMethodManager.getInstance().CurrentMethod.CurrentGameInfo.id,null);
	}

	/// <summary>
	/// 点击第二步第一个结果页面的下一步按钮
	/// </summary>
	public void nextDifficult()
	{
	    // The manager's difficulty rises by one before next(), so the following item is handled at
	    // the new stage.
	    ParentGameXnalManager.getInstance().difficulty++;
        goResultDifficule1.SetActive(false);
        goResultDifficule2.SetActive(false);
        ParentGameXnalManager.getInstance().next();
        UIParentXnalChoseItem.ItemSelectedCount = 0;
	    refreshUI();
		//如果是第三轮情绪全选中
		if (ParentGameXnalManager.getInstance().currentItem.difficulty == 3)
		{
			selecteType(0);
		}
	}
}
