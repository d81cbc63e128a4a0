/*
 * Shows one answer choice in a talk and handles its selection. SetContent stores the node the
 * answer leads to. When the text runs past three lines, it lowers the shared
 * UIParentTalkNew.itemOnlyWordY. BtnDown ends the talk when that node is "-1". In every case it
 * then moves the talk tree to the node, records the choice in userSelectList and sends "2012".
 */
using UnityEngine;
using Talk;
public class UIParentTalk_WordItem : MonoBehaviour
{

    //ab条件选择的按钮文字
    public UILabel lb_Answer;

    public UISprite spr_Select;

    string nextNodeID;

    public GameObject haveSelect;

    // Use this for initialization
    void Start()
    {

    }


	public void SetContent(string answer,string nodeID){
		nextNodeID = nodeID;
		lb_Answer.text = answer;

        // Overflow past three lines: font size 30 with spacing 4 allows 102, so a label 136 high
        // lowers itemOnlyWordY by 34.
        float adjustY = lb_Answer.localSize.y - 3 * (lb_Answer.fontSize + lb_Answer.spacingY);
        if (adjustY > 0)
        {
            UIParentTalkNew.itemOnlyWordY -= adjustY;
        }
    }

    public void BtnDown()
    {
        if (nextNodeID == "-1")
        {
            // Captured before OverTalkDeal, which can advance curentTalkIndex.
            bool isLastTalk = ParentTalkManage.GetInstance().curentTalkIndex == ParentTalkManage.GetInstance().talkList.Length() - 1;
            OverTalkDeal();
            if (isLastTalk)
            {
                ParentMethodManager.getInstance().CurrentMethodIsFinish();
                UIParentFirstPageManage.isDoPlan = true;
                UIparentMoreCoursePage.isHaveDoPlan = true;
            }
        }
        // Runs after the "-1" branch too, so "-1" is still set as the current node and recorded.
        ParentTalkManage.GetInstance().talkTree.setCurrentNode(nextNodeID);
        haveSelect.SetActive(false);
        // userSelectList is what the result page passes to HandleResult.
        ParentTalkManage.GetInstance().userSelectList.Add(nextNodeID);
        UIParentTalkNew.talkIndex = 0;
        // Resets talkIndex and sends "2012", the same pair of steps UIParentWithoutSelect uses
        // after a node jump.
        ParentEventManager.Instance.SendEvent("2012", null);
    }

    ///对话结束处理
    private void OverTalkDeal()
    {

        //换场景到总结页
        //非最后一个主题跳入总结页面
        if (ParentTalkManage.GetInstance().curentTalkIndex < ParentTalkManage.GetInstance().talkList.Length () -1)
        {
            // Not the last talk: go to the result page if the talk enables it, otherwise advance
            // to the next talk's intro.
            if(ParentTalkInfor.GetInstance().isShowResultPage == "1"){
                ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TalkResultNew);
            }else{
                if (ParentTalkManage.GetInstance().curentTalkIndex < ParentTalkManage.GetInstance().talkList.Length() -1)
                {
                    ParentTalkManage.GetInstance().curentTalkIndex++;
                    ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TalkIntroPage);
                }

            }
        }
        else
        {
            //最后一个主题而且有综合回顾对话页的跳入总结页面
            if(ParentMethodManager.getInstance().CurrentMethod.buttonList != null && ParentMethodManager.getInstance().CurrentMethod.buttonList.Length() >= 1){
                //总结综合回顾的总结页
                ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TalkAllResult);
            }else{
                // Last talk without review buttons: go to the result page when enabled, otherwise
                // back to the saved key scene.
                if(ParentTalkInfor.GetInstance().isShowResultPage == "1"){
                    ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TalkResultNew);
                }else{
                    ParentScenesManager.getInstance().backToLastKeyScene();
                }
            }
        }
    }

    /// <summary>
    /// 再做一次的逻辑
    /// </summary>
    private void DoAgainDeal()
    {
        //对话刷新第0个
        ParentTalkManage.GetInstance().curentTalkIndex = 0;
    }

}
