/*
 * Plays a quiz in which each item is a scripted chat ending in a question with answer buttons.
 * Awake initializes the manager. Start requests content and waits for event "202"; refreshUI then
 * sets up the current item. It picks the answer group by itemAnswerType, widens the chat view and
 * plays the lines through showTalk. Each answer stores the choice and logs it; the quiz then moves
 * to the next item, or after the last one posts progress. Event "102" opens the result scene in
 * mode 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;

public class UIParentWtpgs : MonoBehaviour {

	public UIScrollView svTalk;

	public GameObject childTalkItemPrefab;
	public GameObject parentTalkItemPrefab;

	public GameObject goButtonType1;
	public GameObject goButtonType2;
	public GameObject goButtonType3;

	public UILabel lblQuestionContent;

	public GameObject goTalkBgSmall;
	public GameObject goTalkBgBig;

	public GameObject waitAni;

	public GameObject goQuestion;
	public GameObject goIntro;

	public UILabel lblIntro;
	// Use this for initialization

	private GameObject currentAnswerGo;

	void Awake(){
		// Initialized in Awake, so the manager is ready before Start requests content.
		ParentGameWtpgsManager.getInstance ().init ();
	}

	void Start () {
		UIParentHeader.getInstance ().setHeader (1, "问题抛给谁？", true, "关闭", UIParentHeader.getInstance ().closeGame);
		
		GameNetService.game2Content (ParentMethodManager.getInstance ().CurrentMethod.CurrentGameInfo.id,null);
		
		ParentEventManager.Instance.AddEvent("202", gameContentReturn);
		ParentEventManager.Instance.AddEvent("102", gameResultReturn);

		goQuestion.SetActive (false);
	}

	void OnDestroy(){
		Debug.Log ("destroy");
		ParentEventManager.Instance.RemoveEvent("202", gameContentReturn);
		ParentEventManager.Instance.RemoveEvent("102", gameResultReturn);
	}
	
	// Update is called once per frame
	void Update () {
	}

	private void refreshUI(){
		goButtonType1.SetActive (false);
		goButtonType2.SetActive (false);
		goButtonType3.SetActive (false);
		
		goQuestion.SetActive (false);
		
		//设置答案类型
		switch (ParentGameWtpgsManager.getInstance().CurrentItem.itemAnswerType) {
		case 1:
			currentAnswerGo = goButtonType1;
			break;
		case 2:
			currentAnswerGo = goButtonType2;
			break;
		case 3:
			currentAnswerGo = goButtonType3;
			break;
		}
		
		goTalkBgSmall.SetActive (false);
		goTalkBgBig.SetActive (true);
		
		Vector4 range = svTalk.GetComponent<UIPanel>().baseClipRegion;
		
		// Large clip region (y -35, height 1600) while lines play; showTalk switches to y 261,
		// height 1000 afterwards.
		svTalk.GetComponent<UIPanel>().baseClipRegion = new Vector4(range.x,-35f,range.z,1600f);
		svTalk.ResetPosition ();
		
		// The coroutine runs over time, so the question text and buttons below are set while still
		// hidden.
		StartCoroutine (showTalk ());
		lblQuestionContent.text = UIUtil.LabelTextBold(ParentGameWtpgsManager.getInstance().CurrentItem.questionConetnt);
		refreshAnswer ();
		// Items 0 and 2 show a hint. It hides after 13 s, or earlier when showTalk finishes.
		if(ParentGameWtpgsManager.getInstance().currentIndex == 0){
			showDialog(ParentGameWtpgsManager.getInstance().easyDes);
		}else if(ParentGameWtpgsManager.getInstance().currentIndex == 2){
			showDialog(ParentGameWtpgsManager.getInstance().hardDes);
		}
	}

	//显示提示文字
	private void showDialog(string content){
		goIntro.SetActive (true);
		lblIntro.text = content;
		Invoke ("hideDialog", 13);
	}
	
	//隐藏提示文字 
	private void hideDialog(){
		goIntro.SetActive (false);
	}

	//设置Answer文字
	private void refreshAnswer(){
		// Only type 1 restyles its button: answerStr2 "m" gets the mother sprites, any other value
		// the father sprites.
		if (ParentGameWtpgsManager.getInstance().CurrentItem.itemAnswerType == 1) {
			GameObject btnAnswer1 = currentAnswerGo.gameObject.transform.Find("Btn_Talk_1").gameObject;
			if(ParentGameWtpgsManager.getInstance().CurrentItem.answerStr2 == "m"){

				btnAnswer1.GetComponent<UISprite>().spriteName = "选项按钮-妈妈";
				btnAnswer1.GetComponent<UIButton>().normalSprite = "选项按钮-妈妈";
				btnAnswer1.GetComponent<UIButton>().pressedSprite = "选项按钮-妈妈-2态";
			}else{
				btnAnswer1.GetComponent<UISprite>().spriteName = "选项按钮-爸爸";
				btnAnswer1.GetComponent<UIButton>().normalSprite = "选项按钮-爸爸";
				btnAnswer1.GetComponent<UIButton>().pressedSprite = "选项按钮-爸爸-2态";
			}
		}
	}

	//清理对话历史记录
	private void clearTalk(){
		UIWtpgsTalkItem[] listItems = svTalk.gameObject.GetComponentsInChildren<UIWtpgsTalkItem>();
		foreach(UIWtpgsTalkItem i in listItems){
			// DestroyImmediate removes the old bubbles within this frame, so the ResetPosition
			// calls in refreshUI no longer include them.
			GameObject.DestroyImmediate(i.gameObject);
		}
		// Clearing the history restarts bubble positions at -200.
		ParentGameWtpgsManager.getInstance ().talkHistoryList.Clear ();
	}

	IEnumerator showTalk(){
		Vector4 range = svTalk.GetComponent<UIPanel>().baseClipRegion;
		svTalk.ResetPosition ();
		
		//显示对话历史记录
		int count = 0;
		foreach (string talkStr in ParentGameWtpgsManager.getInstance().CurrentItem.talkList) {
			// count also counts empty lines, so it matches talkList indices plus one.
			count++;
			print ("count:" + count);
			if(talkStr.Length > 0){
				print ("talkStr:"+talkStr);
				string[] strdata = talkStr.Split(':');

				int itemType = 0;
				int itemExpression = 0;
				string itemContent = "";
				
				if(strdata.Length == 2){
					itemType = getTalkItemTypeBy (strdata [0]);
					itemExpression = 0;
					itemContent = strdata [1];
				}else{
					itemType = getTalkItemTypeBy (strdata [0]);
					itemExpression = int.Parse(strdata [1]);
					itemContent = strdata [2];
				}
				
				
				addTalkItem(itemContent, itemType, itemExpression);
				
				// True for all but the last two entries, e.g. with 4 lines only counts 1 and 2
				// pass.
				if(count < ParentGameWtpgsManager.getInstance().CurrentItem.talkList.Length - 1){
					//如果不是最后一个对话,则等待加载下一个（加等待条）
					showWaitAni();
				}
				
				// Pause is 0.19 s per character, e.g. 20 characters wait 3.8 s.
				yield return new WaitForSeconds (itemContent.Length * 0.19f);
			}
		}
		
		goTalkBgSmall.SetActive (true);
		goTalkBgBig.SetActive (false);
		
		Vector4 range22 = svTalk.GetComponent<UIPanel>().baseClipRegion;
		
		svTalk.GetComponent<UIPanel>().baseClipRegion = new Vector4(range22.x,261f,range22.z,1000f);
		svTalk.ResetPosition ();
		goQuestion.SetActive (true);
		currentAnswerGo.SetActive (true);

		hideDialog ();
		
	}

	//类型转换
	public int getTalkItemTypeBy(string s){
		int resultCode = 0;//child

		if (s == "c") {
			resultCode = 0;//child
		}
		if (s == "f") {
			resultCode = 1;//father
		}
		if (s == "m") {
			resultCode = 2;//mom
		}
		
		return resultCode;
	}
	
	//添加对话
	public void addTalkItem(string _content, int _type, int _expressionID){
		
		ParentGameWtpgsTalkItem talkItem = new ParentGameWtpgsTalkItem ();
		talkItem.talkType = _type;
		talkItem.content = _content;
		
		talkItem.expressionID = _expressionID;
		
		ParentGameWtpgsManager.getInstance ().addTalkItemToHistory (talkItem);
		
		UIWtpgsTalkItem item = NGUITools.AddChild (svTalk.gameObject, talkItem.talkType == 0 ? childTalkItemPrefab : parentTalkItemPrefab).GetComponent<UIWtpgsTalkItem>();
		item.talkData = talkItem;
		var obj = item.transform.localPosition;
		// Y is -200 times the history count after adding, e.g. the second line sits at -400.
		item.transform.localPosition = new Vector3 (obj.x, -200 * ParentGameWtpgsManager.getInstance ().talkHistoryList.Count, obj.z);
		
		svTalk.ResetPosition ();
		
	}
	
	public void showWaitAni(){
	}

	//选项按下 1
	public void answerBtnYesDown(){
		answerBtnDown (1);
	}
	
	//选项按下 2
	public void answerBtnNoDown(){
		answerBtnDown(2);
	}

	public void answerBtnDown(int choiseNum) {
		print ("anserBtnDown....");

		// The choice (1 or 2) is stored before logging, and the log reads it back from the item.
		ParentGameWtpgsManager.getInstance().CurrentItem.choiseAnswer = choiseNum;
		//上传log
		LogRecord.gameRecordLog_2 (ParentGameWtpgsManager.getInstance().CurrentItem.itemId,ParentGameWtpgsManager.getInstance().CurrentItem.itemDifficulty,ParentGameWtpgsManager.getInstance().CurrentItem.choiseAnswer);
		if (!ParentGameWtpgsManager.getInstance().isLastItem()) {//如果不是最后一个,就进行下一个问题的播放
			
			ParentGameWtpgsManager.getInstance().nextItem ();//当前问题切换到下一个问题
			clearTalk ();//清理对话记录
			refreshUI ();//刷新对话界面

		} else {//否则游戏结束,进行评论
			string progress = ParentGameWtpgsManager.getInstance().getProgressContent ();
			// The reply is handled by gameResultReturn, registered for "102".
			GameNetService.game2Result (ParentMethodManager.getInstance ().CurrentMethod.CurrentGameInfo.id,progress);
		}

	}

	IEnumerator wait(float time){
		yield return new WaitForSeconds(time);
		print ("...");
	}

	private void gameResultReturn(string strEvent, string args){
		// Mode 1 tells the result page this is a fresh play, so it can show stored results right
		// away.
		UIParentWtpgsResult.PageMode = 1;
		ParentScenesManager.getInstance ().gotoScene (ParentScenesManager.Scene_GameWtpgsResult);
	}

	//游戏内容返回之后
	private void gameContentReturn(string strEvent, string args){
		refreshUI ();
	}


}
