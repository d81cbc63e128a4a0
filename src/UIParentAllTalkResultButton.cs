/*
 * Drives one bottom button on the results screen: SetContent stores the method and resolves the
 * button's key from an id, and a click acts on that key. Key "1" moves to the next talk, "2"
 * returns to the last key scene and resets the talk index, and "3" reopens the talk intro page.
 */
using UnityEngine;


using System.Collections.Generic;

public class UIParentAllTalkResultButton : MonoBehaviour {

    //显示内容Label
    public UILabel buttonLabel;
    //当前关键问题
    public ParentMethod currentMethod;
    private string key;
    private static Dictionary<string, int> dj;
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(this.gameObject).onClick = NextStepButton;
    }
    
    // Update is called once per frame
    void Update()
    {

    }
    //显示UI
    private void RefreshUI(string id)
    {
        //运用到第一个按钮中
        buttonLabel.text = currentMethod.buttonList.getValue(id);
        Debug.LogError(currentMethod.buttonList.Length()+":"+currentMethod.buttonList.getValueByIndex(0));
        //赋值
        for (int i = 0; i < currentMethod.buttonList.Length(); i++)
        {
            // The key is found by matching the displayed text, so if two entries share a value,
            // the earlier key wins.
            if (currentMethod.buttonList.getValue(id) == currentMethod.buttonList.getValueByIndex(i))
            {
                key = currentMethod.buttonList.keyList[i].Trim();
                break;
            }
        }
    }
    //设置数所用到的数据
    public void SetContent(ParentMethod item,string id)
    {
        currentMethod = item;
        RefreshUI(id);
    }
	//下一方案按钮的回调
	public void NextStepButton(GameObject go)
    {
        // Any other key, including a null key before SetContent has run, matches no case and the
        // click does nothing.
        switch (key)
        {
            case "1":
                if (Talk.ParentTalkManage.GetInstance().curentTalkIndex < Talk.ParentTalkManage.GetInstance().talkList.Length())
                {
                    Talk.ParentTalkManage.GetInstance().curentTalkIndex++;
                    ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TalkIntroPage);
                }
                break;
            case "2":
                ParentScenesManager.getInstance().backToLastKeyScene();
                Talk.ParentTalkManage.GetInstance().curentTalkIndex = 0;
                break;
            case "3":
                // Only when the method's isShowDialogue is "0" does the intro restart from the
                // first talk; otherwise the current index is kept.
                if (ParentMethodManager.getInstance().CurrentMethod.isShowDialogue == "0")
                {
                    Talk.ParentTalkManage.GetInstance().curentTalkIndex = 0;
                    ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TalkIntroPage);
                }
                else
                {
                    ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TalkIntroPage);
                }
                break;
        }
    }

}
