/*
 * Runs a quiz that goes one question at a time; each answer is a type and, for type 2, at least
 * one emotion word chosen from a fixed set of buttons. Start resets the manager, caches the type
 * toggles and word buttons and requests earlier answers; event "206" then draws the question.
 * nextBtnDown checks the answer and hands it to ParentGameRnlManager, then either moves to the
 * next question or sends the collected progress. Event "105", which answers that submission, opens
 * the result scene. The static UIParentXnalChoseItem.ItemSelectedCount is reset whenever the word
 * buttons are reset or the question changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIParentRnl : MonoBehaviour {

    public GameObject emotionWordsRoot;

    public GameObject emotionTypeRoot;

    public UILabel lblTitle;

    public UILabel lblIndex;

    //具体选择情绪词语内容
    public GameObject goChoseWord;

    /// <summary>
    /// All word buttons in child order; in initEmotionWords, button i gets sprite EMOTION_WORDS[i].
    /// </summary>
    private UIParentXnalChoseItem[] emotionWordsAllList;

    private UIToggle[] emotionTypeList;


    void Start() {
        UIParentHeader.getInstance().setHeader(1, "你对孩子忍耐力有几分？", true, "关闭", UIParentHeader.getInstance().closeGame);
        ParentGameRnlManager.getInstance().init();

        initEmotionType();
        initEmotionWords();



        UIParentXnalChoseItem.ItemSelectedCount = 0;

        //历史回答记录
        GameNetService.game5Content(ParentMethodManager.getInstance().CurrentMethod.CurrentGameInfo.id, null);
        ParentEventManager.Instance.AddEvent("206", gameContentReturn);

        //最后答题的结果
        ParentEventManager.Instance.AddEvent("105", gameResultReturn);
    }

    void OnDestroy() {
        Debug.Log("destroy");
        ParentEventManager.Instance.RemoveEvent("206", gameContentReturn);
        ParentEventManager.Instance.RemoveEvent("105", gameResultReturn);
    }

    private void refreshUI() {


        //清理之前的显示
        clearEmotionType();
        // Each redraw unchecks the type toggles, hides the word panel and disables every word, so
        // a new question starts blank.
        clearEmotionWords();

        lblTitle.text = ParentGameRnlManager.getInstance().currentItem.title;

        // index starts at 0, so the first question shows the number 1 after the prefix.
        lblIndex.text = "例" + (ParentGameRnlManager.getInstance().index + 1);

    }

    private void initEmotionType() {
        emotionTypeList = emotionTypeRoot.GetComponentsInChildren<UIToggle>();
    }

    private void clearEmotionType() {
        print("clearEmotionType...emotionTypeList:" + emotionTypeList.Length);
        foreach (UIToggle ul in emotionTypeList) {
            print(ul.value);
            ul.Set(false);
        }

        goChoseWord.SetActive(false);
    }

    private void clearEmotionWords() {

        //显示重置
        UIParentXnalChoseItem.ItemSelectedCount = 0;

        foreach (UIParentXnalChoseItem item in emotionWordsAllList) {
            // Words are disabled as well as deselected, so getSelectedWords returns nothing until
            // a type other than 1 enables them again.
            item.IsEnable = false;
            item.isSelected = false;
            item.refreshUI();
        }

    }

    //选中的按钮设置为可用
    public void enableEmotionWords() {

        UIParentXnalChoseItem.ItemSelectedCount = 0;

        foreach (UIParentXnalChoseItem item in emotionWordsAllList) {
            item.IsEnable = true;
            item.isSelected = false;
            item.isSingleMode = true;
            item.refreshUI();
        }
    }

    private void initEmotionWords() {
        emotionWordsAllList = emotionWordsRoot.GetComponentsInChildren<UIParentXnalChoseItem>();

        for (int i = 0; i < emotionWordsAllList.Length; i++) {
            // EMOTION_WORDS needs at least as many entries as there are word buttons, because it
            // is indexed by button position.
            emotionWordsAllList[i].transform.FindChild("SpriteTitle").GetComponent<UISprite>().spriteName = ParentGameRnlManager.EMOTION_WORDS[i];
        }

    }

	// Update is called once per frame
	void Update () {
	
	}

    public void typeDown(GameObject go) {
        // The type is the last character of the object's name, so a name ending in 2 gives type 2;
        // a name that does not end in a digit makes int.Parse throw.
        int i = int.Parse(go.name.Substring(go.name.Length - 1, 1));
        print("the selected type is :" + i);
        selectedType(i);
    }

    public void selectedType(int type) {

        // Picking the type that is already selected does nothing, so chosen words are kept.
        if (type == ParentGameRnlManager.getInstance().selectedType) {
            return;
        }

        ParentGameRnlManager.getInstance().selectedType = type;

        // Type 1 needs no words, so they are disabled; any other type shows the word panel with
        // every word enabled and unselected.
        if (type == 1) {
            clearEmotionWords();
        } else {
            //选择具体的情绪词语
            goChoseWord.SetActive(true);
            enableEmotionWords();
        }

      
    }

    public void nextBtnDown() {

        int type = ParentGameRnlManager.getInstance().selectedType;

        // selectedType 0 means no type has been picked for this question.
        if (type == 0) {
            UIParentComfirm.instance.ShowTips("还没有答题呢！", null);
            return;
        }

        List<int> words = getSelectedWords();
        
        // Only type 2 needs at least one word; other types pass with an empty list.
        if (type == 2 && words.Count <= 0) {
            UIParentComfirm.instance.ShowTips("请选择具体情绪词语", null);
            print("没有选择");
            //没有选择情绪词语
            return;
        }

        // The answer is stored and logged before isOver is checked, so getProgressContent includes
        // the last answer.
        ParentGameRnlManager.getInstance().setClick(type, words);
        ParentGameRnlManager.getInstance().serverRecordLog();

        if (ParentGameRnlManager.getInstance().isOver()) {
            print("结束啦，回家收衣服啦....");
            string content = ParentGameRnlManager.getInstance().getProgressContent();
            print("结束了，显示结果页面" + content);
            GameNetService.game5Result(ParentMethodManager.getInstance().CurrentMethod.CurrentGameInfo.id, content);
        } else {
            ParentGameRnlManager.getInstance().next();
            // refreshUI also resets the count through clearEmotionWords.
            UIParentXnalChoseItem.ItemSelectedCount = 0;
            refreshUI();
        }
    }

    //得到选中的题的id
    public List<int> getSelectedWords() {
        List<int> result = new List<int>();

        foreach (UIParentXnalChoseItem item in emotionWordsAllList) {
            // Only enabled buttons count, so words left selected on disabled buttons are ignored.
            if (item.IsEnable && item.isSelected) {
                result.Add(item.itemID);
            }
        }

        return result;
    }

    //跳转结果页面
    private void gameResultReturn(string strEvent, string args) {
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameRnlResult);

    }

    //返回历史回答资料然后刷新ui
    private void gameContentReturn(string strEvent, string args) {
        refreshUI();
    }
}
