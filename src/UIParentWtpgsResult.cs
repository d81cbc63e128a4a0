/*
 * Shows the quiz result title sprite and text from ParentGameWtpgsManager. Awake calls
 * initProgressFromStr before Start runs. In PageMode 1 the method is marked finished and the
 * stored result is shown at once. Any other mode requests content with progressStr and draws once
 * event "202" returns, after handleShowList.
 */
using UnityEngine;

public class UIParentWtpgsResult : MonoBehaviour {

	public UISprite sptTitle;
	public UISprite sptContent;

	public UILabel lblContent;

	/// <summary>
	/// Static, so UIParentWtpgs can set it before loading this scene.
	/// </summary>
	public static int PageMode = 1;

	void Awake() {
		ParentGameWtpgsManager.getInstance ().initProgressFromStr ();
	}

	// Use this for initialization
	void Start () {
		
		UIParentHeader.getInstance ().setHeader (1, "这个问题抛给谁？", true, "关闭", UIParentHeader.getInstance ().closeGame);

		ParentEventManager.Instance.AddEvent("202", gameContentReturn);

		if (PageMode == 1) {
			ParentMethodManager.getInstance ().CurrentMethodIsFinish ();
			
			UIParentFirstPageManage.isDoPlan = true;
			UIparentMoreCoursePage.isHaveDoPlan = true;
			refreshUI();
		} else {
			
			// Sends the stored progress string; the result is shown by gameContentReturn.
			GameNetService.game2Content (ParentMethodManager.getInstance ().CurrentMethod.CurrentGameInfo.id, ParentGameWtpgsManager.getInstance ().progressStr);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnDestroy(){
		Debug.Log ("destroy");
		ParentEventManager.Instance.RemoveEvent("202", gameContentReturn);
	}

	private void refreshUI(){
		// resultType is used directly as a sprite name.
		sptTitle.spriteName = ParentGameWtpgsManager.getInstance ().resultType;
		lblContent.text = UIUtil.LabelTextBold(ParentGameWtpgsManager.getInstance().resultContent);
	}

	public void showDetail(){
		ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameWtpgsResultDetail);
	}

	//正常流程下跳到下一组
	public void nextBtnDown(){
		print ("nextBtnDown...");
		// Inside a day plan it advances the plan; otherwise it starts the method's next game.
		if (ParentDayProgressManager.getInstance ().isInDayProgress) {
			ParentDayProgressManager.getInstance ().nextProgress ();
		} else {
			ParentGameManager.getInstance ().startNextGameInMethod ();
		}
	}

	private void gameContentReturn(string strEvent,string args){
		ParentGameWtpgsManager.getInstance().handleShowList();
		refreshUI ();
	}
}
