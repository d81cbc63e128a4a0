/*
 * Shows a talk line that has no choices and one button whose action depends on the current node.
 * SetContent fills the text and button label. When the text runs past two lines, it moves the
 * button down, grows the background and lowers the shared UIParentTalkNew.itemY by the same
 * amount. BtnGoDown disables the button and acts on the node's first handle type: end the talk,
 * jump to another node, or restart from the first talk.
 */
using UnityEngine;
using Talk;

public class UIParentWithoutSelect : MonoBehaviour
{

    public UILabel lb_Content;
    public UIButton btn_Go;
    public UITexture texture_Bg;
    public UITexture texture_Btn;
    public Texture2D texture_LightGray;
    public Texture2D texture_DarkGray;

    // Use this for initialization

    void Start()
    {
    }

    /// <summary>
    /// 传值,设置UI界面中显示的不带选择的对话
    /// </summary>
    /// <param name="content">Content.</param>
    public void SetContent(string content, string btnName)
    {
        lb_Content.text = content;

        btn_Go.transform.FindChild("lb_Btn").GetComponent<UILabel>().text = btnName;

        // Overflow past two lines: font size 30 with spacing 4 allows 68, so a label 100 high
        // gives 32.
        float changeHeght = lb_Content.localSize.y - 2 * (lb_Content.fontSize + lb_Content.spacingY);

        if (changeHeght > 0)
        {
            UnityEngine.Vector3 vector3 = btn_Go.transform.localPosition;
            btn_Go.transform.localPosition = new Vector3(vector3.x, vector3.y - changeHeght, vector3.z);
            texture_Bg.height = (int)(texture_Bg.height + changeHeght);
            UIParentTalkNew.itemY -= changeHeght;
        }
        // The collider is 2000 wide and 45 taller than the background, set whether or not the
        // background grew.
        texture_Bg.GetComponent<BoxCollider>().size = new UnityEngine.Vector2(2000, texture_Bg.localSize.y + 45);
    }

    public void BtnGoDown()
    {
        UnityEngine.Debug.LogError("下一节点id" + ParentTalkManage.GetInstance().talkTree.currentNode.handleParam);
        texture_Btn.mainTexture = texture_DarkGray;
        // The button is greyed and its collider disabled, so it responds only once.
        texture_Btn.GetComponent<BoxCollider>().enabled = false;

        //判断不带选择的对话的类型
        UnityEngine.Debug.LogError(ParentTalkManage.GetInstance().talkTree.currentNode.handleParam + "节点id");
        // Handle types other than "0", "2" and "3" leave only the disabled button.
        switch (ParentTalkManage.GetInstance().talkTree.currentNode.handleTypes[0])
        {
            case "0": //0代表换场景
                OverTalkDeal();
                break;
            case "2": //2换到同一个左下角器具发生否的界面
                HuanGeJiaoDuKanKan();
                break;
            case "3": //3代表再做一次该对话 从第一句对话开始
                DoAgainDeal();
                break;
        }
    }

    /// <summary>
    /// 对话结束处理
    /// </summary>
    private void OverTalkDeal()
    {

        //换场景到总结页
        //非最后一个主题跳入总结页面
        if (ParentTalkManage.GetInstance().curentTalkIndex < ParentTalkManage.GetInstance().talkList.Length() - 1)
        {
            UnityEngine.Debug.LogError("1表示有总结页跳转到总结页");
            // Not the last talk: go to the result page when enabled, otherwise to the next talk's
            // intro.
            if (ParentTalkInfor.GetInstance().isShowResultPage == "1")
            {
                ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TalkResultNew);
            }
            else
            {
                if (ParentTalkManage.GetInstance().curentTalkIndex < ParentTalkManage.GetInstance().talkList.Length() - 1)
                {
                    ParentTalkManage.GetInstance().curentTalkIndex++;
                    ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TalkIntroPage);
                }
                
            }
        }
        else
        {
            //最后一个主题而且有综合回顾对话页的跳入总结页面
            if (ParentMethodManager.getInstance().CurrentMethod.buttonList != null && ParentMethodManager.getInstance().CurrentMethod.buttonList.Length() >= 1)
            {
                //总结综合回顾的总结页
                ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TalkAllResult);
            }
            else
            {
                
                // Last talk without review buttons: go to the result page when enabled, otherwise
                // back to the saved key scene.
                if (ParentTalkInfor.GetInstance().isShowResultPage == "1")
                {
                    ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TalkResultNew);
                }
                else
                {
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
        // Restarting reopens the intro for talk 0, not for the current talk.
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TalkIntroPage);
    }

    /// <summary>
    /// 换角度看
    /// </summary>
    private void HuanGeJiaoDuKanKan()
    {
        // handleParam names the node to jump to; talkIndex is then reset and "2012" sent, as after
        // an answer choice.
        ParentTalkManage.GetInstance().talkTree.setCurrentNode(ParentTalkManage.GetInstance().talkTree.currentNode.handleParam);
        UIParentTalkNew.talkIndex = 0 ;
        ParentEventManager.Instance.SendEvent("2012", null);
    }
}
