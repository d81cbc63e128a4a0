/*
 * Fills the child buttons of a result panel from SetContent's names and type codes, hides the
 * unused ones and shrinks the background to fit. A click shows the chosen button with the dark
 * texture and the others with the light one, and turns off their colliders so only one choice
 * counts. The chosen type code then decides what happens: "0" ends the talk and may finish the
 * method, "2" moves the talk tree to another node, and "3" restarts the talk.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Talk;

public class UIParentTalkShowResultItem : MonoBehaviour {

    public Texture2D texture_LightGray;
    public Texture2D texture_DarkGray;
    public UITexture texture_Bg;

    private UIButton[] btns;
    private string[] btnsName;
    private string[] btnTypes;
    private int btnsCount;
    private static Dictionary<string, int> dl;

    /// <summary>
    /// Height taken off the background for each hidden button; bgHeight is the height with every
    /// child button shown.
    /// </summary>
    private float itemYChange = 170;
    private float bgHeight = 1232;

	// Use this for initialization
	void Start () {
        ParentEventManager.Instance.AddEvent("1010", MethodIsFinishReturn);		
	}

    private void MethodIsFinishReturn(string strEvent ,string args)
    {
    }

    void OnDestroy()
    {
        ParentEventManager.Instance.RemoveEvent("1010", MethodIsFinishReturn);
    }
    /// <summary>
    /// 设置按钮内容。
    /// </summary>
    /// <param name="btnsName">按钮文字</param>
    /// <param name="btnTypes">标识</param>
    public void SetContent(string[] btnsName, string[] btnTypes)
    {
        this.btnsName = btnsName;
        this.btnTypes = btnTypes;
        // The name count drives everything, so btnTypes needs at least as many entries, and
        // children past this count get no click handler.
        this.btnsCount = btnsName.Length;
        btns = this.GetComponentsInChildren<UIButton>();
        for (int i = 0; i < btnsCount; i++)
        {
            UIEventListener.Get(btns[i].gameObject).onClick = BtnOnClick;
        }

        SetButtons();
        texture_Bg.height = 
        (int)(bgHeight - (btns.Length - btnsCount) * itemYChange);
        texture_Bg.GetComponent<BoxCollider>().size = (Vector3)texture_Bg.localSize;
        texture_Bg.GetComponent<BoxCollider>().center = new Vector3(texture_Bg.width / 2, -texture_Bg.height / 2);

        
        
    }

    public void SetButtons()
    {
        for (int i = 0; i < btns.Length; i++)
        {
            if (i < btnsCount)
            {
                btns[i].gameObject.SetActive(true);
                btns[i].GetComponentInChildren<UILabel>().text = btnsName[i];
            }
            else
            {
                btns[i].GetComponentInChildren<UILabel>().text = "无名按钮";
                btns[i].gameObject.SetActive(false);
            }
        }
    }

    private void BtnOnClick(GameObject go)
    {
        
        for (int i = 0; i < btnsName.Length; i++)
        {
            if (btns[i].name == go.name)
            {
                break;
            }
        }

        
        go.GetComponent<UITexture>().mainTexture = texture_DarkGray;
        go.GetComponent<BoxCollider>().enabled = false;
        for (int i = 0; i < btnsCount; i++)
        {
            if(btns[i].name != go.name)
            {
                btns[i].GetComponent<UITexture>().mainTexture = texture_LightGray;
                btns[i].GetComponent<BoxCollider>().enabled = false;
            }
        }

        // The 1-based index is read from the name after its first three characters, so a suffix
        // "2" selects btnTypes[1]. A name without a number there makes Parse throw.
        int buttonIndex = Int32.Parse(go.name.Substring(3));
        switch (btnTypes[buttonIndex - 1])
        {
            case "0":
                // Captured before OverTalkDeal, which may increment curentTalkIndex, so the finish
                // check uses the index as it was at click time.
                bool isLastTalk = ParentTalkManage.GetInstance().curentTalkIndex == ParentTalkManage.GetInstance().talkList.Length() - 1;
                OverTalkDeal();
                if (isLastTalk)
                {
                    ParentMethodManager.getInstance().CurrentMethodIsFinish();
                    
                }
               
                UIParentFirstPageManage.isDoPlan = true;
                UIparentMoreCoursePage.isHaveDoPlan = true;
                break;
            case "2":
                HuanGeJiaoDuKanKan();
                break;
            case "3":
                DoAgainDeal();
                break;
        }
    }
  
   private void OverTalkDeal()
   {
       // When this is not the last talk, go to the result page if isShowResultPage is "1",
       // otherwise advance the index and reopen the intro page. On the last talk, the all-results
       // scene comes first when the method has buttons, then the result page, otherwise go back to
       // the last key scene.
       if (ParentTalkManage.GetInstance().curentTalkIndex < ParentTalkManage.GetInstance().talkList.Length() - 1)
       {
           Debug.LogError("1表示有总结页跳转到总结页");
           if (ParentTalkInfor.GetInstance().isShowResultPage == "1")
           {
               ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TalkResultNew);
           }
           else if (ParentTalkManage.GetInstance().curentTalkIndex < ParentTalkManage.GetInstance().talkList.Length() - 1)
           {
               ParentTalkManage.GetInstance().curentTalkIndex++;
               ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TalkIntroPage);

           }
         }
       else
       {
       if ((ParentMethodManager.getInstance().CurrentMethod.buttonList != null) && (ParentMethodManager.getInstance().CurrentMethod.buttonList.Length() >= 1))
       {
           ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TalkAllResult);
       }
      else  if (ParentTalkInfor.GetInstance().isShowResultPage == "1")
       {
           ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TalkResultNew);
       }
       else
       {
           ParentScenesManager.getInstance().backToLastKeyScene();
           
            Debug.Log("################################################################################");
       }
       }
   }
  private void DoAgainDeal()
  {
      ParentTalkManage.GetInstance().curentTalkIndex = 0;
      ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TalkIntroPage);
  }
  private void HuanGeJiaoDuKanKan()
  {
      // Moves to the node named by the current node's handleParam and resets the static talkIndex
      // to 0 before event "2012" is sent.
      ParentTalkManage.GetInstance().talkTree.setCurrentNode(ParentTalkManage.GetInstance().talkTree.currentNode.handleParam);
      UIParentTalkNew.talkIndex = 0;
      ParentEventManager.Instance.SendEvent("2012", null);
      
  }
 
}
