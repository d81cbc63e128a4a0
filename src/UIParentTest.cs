/*
 * Runs a questionnaire one question at a time from ParentTestManager. refreshUI gets the current
 * question list, shows the progress and question, and rebuilds one answer item per answer. When a
 * question has more than five answers, the background grows and the buttons move down; the saved
 * starting layout is restored before the next question. An answer click records the choice,
 * advances and redraws. Event "8" either opens the result scene when the test has ended or moves
 * to the next dimension and redraws from it.
 */
using UnityEngine;

public class UIParentTest : MonoBehaviour {

	public GameObject answerList;
	public GameObject answerItemPrefab;
	public UILabel lb_Progress;	//进度
	public UILabel lblContent;
	public GameObject goContent;
	public GameObject goBtnGroup;
	
	
	int heightTmp;
	
	//准备背景图控件的初始属性
	int CONTENT_BG_HEIGHT;
	
	/// <summary>
	/// Starting height, positions and button Y are captured in Start before any layout change;
	/// InitTextureBgAndButton puts them back.
	/// </summary>
	float BTN_GROUP_Y;
	
	Vector3 vecBg;
	Vector3 vecButton;
	
	/// <summary>
	/// True while the current question has enlarged the layout, so the next redraw restores it
	/// first.
	/// </summary>
	bool sceneIsChange;

	/// <summary>
	/// Set after a "8" reply that is not final, so the question list is built from dimension
	/// instead of firstDoQuestionSort. redoDown clears it.
	/// </summary>
	public bool isNeedFromResult = false;

	void Start () {
		
        UIParentHeader.getInstance().setHeader (1, ParentTestManager.getInstance().currentTest.name , true, null, null);
      
		// Read before the first refreshUI, so these are the unenlarged values.
		CONTENT_BG_HEIGHT = goContent.GetComponent<UITexture>().height;
		BTN_GROUP_Y = goBtnGroup.transform.localPosition.y;
		vecBg = goContent.GetComponent<UITexture>().transform.localPosition;
		vecButton = goBtnGroup.transform.localPosition;
		//标记是返回前景还是后景，前景直接调整
		sceneIsChange = false;
        refreshUI();
		
		ParentEventManager.Instance.AddEvent ("8",new ParentEventManager.EventCallback(testResultReturn));
		
	}
	
	void OnDestroy()
	{
		Debug.Log("destroy");
		ParentEventManager.Instance.RemoveEvent("8",new ParentEventManager.EventCallback(testResultReturn));
	
	}
	
	private void refreshUI(){

		// A tall question's layout is undone first, whichever way the next question is reached.
		if(sceneIsChange){
			InitTextureBgAndButton();
		}
		if(isNeedFromResult){
			// Both calls rebuild the current question list; only the sort or dimension passed in
			// differs.
			ParentTestManager.getInstance().currentTest.GetCurrentQuestionList(ParentTestManager.getInstance().currentTest.dimension);
		}else{
			ParentTestManager.getInstance().currentTest.GetCurrentQuestionList(ParentTestManager.getInstance().currentTest.firstDoQuestionSort);
		}

		// Without a first-do order, progress shows a total, as in "3 / 10" when processIndex is 2.
		// With one, only "3" is shown.
		if(ParentTestManager.getInstance().currentTest.firstDoQuestionSort == null){
			lb_Progress.text = UIUtil.LabelTextBold((ParentTestManager.getInstance().processIndex + 1) + " / "+ ParentTestManager.getInstance().currentTest.questionList.Length() );
		}else{
			lb_Progress.text = UIUtil.LabelTextBold((ParentTestManager.getInstance().processIndex + 1) + ""); 
		}
		lblContent.text = UIUtil.LabelTextBold(ParentTestManager.getInstance().currentQuestion.question) ;
		UIParentTestAnswerItem[] existItemList =  answerList.transform.GetComponentsInChildren<UIParentTestAnswerItem>();
		for(int i=0;i<existItemList.Length;i++)
		{
			// DestroyImmediate removes the old items at once, before the new items are added under
			// the same parent.
			DestroyImmediate(existItemList[i].gameObject);
		}

		int itemCount = ParentTestManager.getInstance().currentQuestion.answerlist.Count;
		heightTmp = 0;
        int answerHeight = 173;
		for(int i = 0;i<itemCount;i++)
		{
			ParentTestAnswer ans =  ParentTestManager.getInstance().currentQuestion.answerlist[i];
			UIParentTestAnswerItem item = NGUITools.AddChild(answerList,answerItemPrefab).GetComponent<UIParentTestAnswerItem>();
			item.setAnswerData(ans);
			UIEventListener.Get(item.gameObject).onClick = OnAnswerClick;
			Vector3 v = item.transform.localPosition;
            // Items sit 173 units apart from -63: the first at -63, the third at -409.
            heightTmp = -63 - answerHeight * i;
			item.transform.localPosition = new Vector3(-422,heightTmp,v.z);
			item.gameObject.SetActive(true);
		}
		
		//切换
		if(itemCount > 5)
		{
			//背景加高度
			int addHeight = (itemCount - 5) * answerHeight;
			// Seven answers give addHeight = 2 × 173 = 346. The background grows by 346 and moves
			// down 173 so its top edge stays put, and the button group moves down 346.
			goContent.GetComponent<UITexture>().height = CONTENT_BG_HEIGHT + addHeight;	//高度差
			Vector3 pp = goContent.transform.localPosition;
			goContent.transform.localPosition = new Vector3(pp.x, pp.y - (addHeight/2), pp.z);	//位置：自适应中心
			
			Vector3 bb = goBtnGroup.transform.localPosition; 
			goBtnGroup.transform.localPosition = new Vector3(bb.x ,BTN_GROUP_Y - addHeight, bb.z);

			
			// The collider is resized to the new texture size so the whole enlarged area stays
			// clickable.
			goContent.GetComponent<BoxCollider>().size = goContent.GetComponent<UITexture>().localSize;
			
			sceneIsChange = true;
		}
		else
		{
			sceneIsChange = false;
		}
				
	}
	
	void OnAnswerClick(GameObject go)
	{
		print("item click!");
		UIParentTestAnswerItem ansitem =	go.GetComponent<UIParentTestAnswerItem>();
		// The answer is recorded against the current question before nextHandle moves on.
		ParentTestManager.getInstance().setProgress(ParentTestManager.getInstance().currentQuestion.id,ansitem.answerData.id);
		ParentTestManager.getInstance().nextHandle();
		if(sceneIsChange){
			InitTextureBgAndButton();
		}
       	refreshUI();
		
 	}

	/*
	 * 恢复背景图的conten，btn
	 * */
	private void InitTextureBgAndButton()
	{
		goContent.GetComponent<UITexture>().transform.localPosition = vecBg;
		goContent.GetComponent<UITexture>().height = CONTENT_BG_HEIGHT;
		goContent.GetComponent<BoxCollider>().size = goContent.GetComponent<UITexture>().localSize;
		goBtnGroup.transform.localPosition = vecButton;
	}

    public void preDown()
    {
        // Steps back through ParentTestManager and redraws; refreshUI undoes any enlarged layout.
        ParentTestManager.getInstance().preHandle();
        refreshUI();
    }
    /// <summary>
    /// 重新查看按钮回调。删除保留问题列表。
    /// </summary>
    public void redoDown()
    {
        // Redo resets the test, empties the pending list and returns to the first-do order.
        ParentTestManager.getInstance().initTest();
		ParentTestManager.getInstance().currentTest.currentNeedDoList.Clear();
		isNeedFromResult = false;
        refreshUI();
    }
	
	private void testResultReturn(string strEvent,string args)
	{
		// isEnd is compared as the string "1". Any other value stays in this scene.
		if(ParentTestManager.getInstance().currentTest.isEnd == "1"){
			ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TestResult);
			UIParentTestList.isTest = true;
		}else{//进入下一个维度，更新数据。
			// The progress number advances here for the next dimension, before redrawing.
			ParentTestManager.getInstance().processIndex ++;
			isNeedFromResult = true;
			refreshUI();
		}
	}
}
