/*
 * Result screen shown after a talk. Start puts the result text, with "€" removed and three
 * newlines added, into the label. It hides the intro panel, marks the current method finished,
 * sets the first-page and course-page flags, and requests the game list. The buttons either replay
 * from the talk list or open the task card.
 */
using UnityEngine;

public class UIParentTalkResult : MonoBehaviour {
	public UILabel lblContent;
	public GameObject panelIntro;
	
	private void Start () {
		UIParentHeader.getInstance().setHeader (1, ParentTalkManager.getInstance().talkTitleList.getValue(ParentTalkManager.getInstance().talkID).talkName,
		                                        true, "关闭", new UIParentHeader.BtnCallback (UIParentHeader.getInstance().closeGame));
		string tmpStr = ParentTalkManager.getInstance().resultStr.Replace("€","");   
		for(int i=0;i<3;i++){
			tmpStr+="\n";
		}
		lblContent.text = UIUtil.LabelTextBold(tmpStr);
		panelIntro.SetActive(false);

		ParentMethodManager.getInstance().CurrentMethodIsFinish();
        
        UIParentFirstPageManage.isDoPlan = true;//任务完成，更新【每日必做】
        UIparentMoreCoursePage.isHaveDoPlan = true;
        NetTest.GetGameList();
		
		
	}
	private void Update () {

	}
	/*@Discrip "在看一次"按钮回调*/
	public void readClick(){
		ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TalkList);
	}
	public void IntroStartDown(){
		// showMode 1 makes UIParentTaskCard show entry showCardIndex of newRecevieList instead of
		// currentTaskCard.
		UIParentTaskCard.showMode = 1;
		UIParentTaskCard.showCardIndex = 0;
		ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TaskCard);
	}
	public void IntroCancelDown(){
		panelIntro.SetActive(false);
		
	}
}
