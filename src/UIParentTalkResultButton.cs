/*
 * A button whose label and action come from a talk's button list. SetContent shows the label for
 * the given id and stores as key the first key in keyList whose label is the same. On click, key
 * "2" goes back to the last key scene and resets the talk index and the two plan flags. Key "3"
 * reopens the talk intro page, resetting the index first when the current method's isShowDialogue
 * is "0". Key "1" advances to the next talk if one remains. Start wires the click and subscribes
 * to event "1010", which OnDestroy removes.
 */
using UnityEngine;
using Talk;

public class UIParentTalkResultButton : MonoBehaviour {

    private Talk.ParentTalkInfor talkInfor;
    public UILabel buttonLabel;
    private string key;
	// Use this for initialization
	void Start () {
        UIEventListener.Get(this.gameObject).onClick = ReStartTalk;
        ParentEventManager.Instance.AddEvent("1010", GotoLastSecne);
       
	}
    void OnDestroy()
    {
        ParentEventManager.Instance.RemoveEvent("1010", GotoLastSecne);
    }
	// Update is called once per frame
	void Update () {
	
	}

    public void  SetContent(Talk.ParentTalkInfor talkInfor,string id)
    {
        this.talkInfor = talkInfor;
        RefreshUI(id);
    }

    private void RefreshUI(string id)
    {
        buttonLabel.text = talkInfor.buttonList.getValue(id);
        for (int i = 0; i < talkInfor.buttonList.Length(); i++)
        {
            // Keys are compared by label text, not by id, so when several keys share a label the
            // earliest one in keyList is stored, and it may differ from id.
            if (talkInfor.buttonList.getValue(talkInfor.buttonList.keyList[i]) == talkInfor.buttonList.getValue(id))
            {
                key = talkInfor.buttonList.keyList[i];
                break;
            }
        }
    }

    public void ReStartTalk(GameObject go)
    {
        if (key == "2")
        {
            ParentScenesManager.getInstance().backToLastKeyScene();
            Talk.ParentTalkManage.GetInstance().curentTalkIndex = 0;
            UIParentFirstPageManage.isDoPlan = true;
            UIparentMoreCoursePage.isHaveDoPlan = true;
        }
        else if (key == "3")
        {
            if (ParentMethodManager.getInstance().CurrentMethod.isShowDialogue == "0")
            {
                Talk.ParentTalkManage.GetInstance().curentTalkIndex = 0;
                ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TalkIntroPage);
            }
            else
            {
                ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TalkIntroPage);
            }
        }
        else if (key == "1" && ParentTalkManage.GetInstance().curentTalkIndex < Talk.ParentTalkManage.GetInstance().talkList.Length() - 1)
        {
            ParentTalkManage.GetInstance().curentTalkIndex++;
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TalkIntroPage);
        }
    }
    public void GotoLastSecne(string args ,string gg)
    {
    }

}
