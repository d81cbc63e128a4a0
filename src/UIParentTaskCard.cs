/*
 * Shows one task card and lets the user complete it. Other scenes set the static showMode and
 * showCardIndex before loading it. Start wires the two buttons, fills the UI from the card that
 * showMode selects, and registers event "13". The finish button sends taskFinish for
 * currentTaskCard and clears it. The "13" reply returns to the task list scene.
 */
using UnityEngine;

public class UIParentTaskCard : MonoBehaviour {


	/// <summary>
	/// Read only when showMode is 1, as an index into newRecevieList.
	/// </summary>
	public static int	showCardIndex = 0;
	//--- ui
	public UILabel 		lblTitle;
	public UISprite		sptIcon;
    public UITexture    textureIcon;
	public UILabel		lblDes;
	public UIValueStar		starDifficulty;
	public UIValueStar		starIntimacy;
	public UILabel		lblLastDays;
	public UILabel		lblCompleteDays;
	
	public UISprite		sptFinishIcon;
	//完成按钮
	public UIButton		btnFinish;
	public UIButton		btnBack;
	

	
	// Use this for initialization
	void Start () {
		UIEventListener.Get(btnFinish.gameObject).onClick = OnOverClick;
		UIEventListener.Get(btnBack.gameObject).onClick = OnBackClick;
		freshUI();
		ParentEventManager.Instance.AddEvent ("13",new ParentEventManager.EventCallback(taskFinishReturn));
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnDestroy(){
		Debug.Log("destroy");
		ParentEventManager.Instance.RemoveEvent("13",new ParentEventManager.EventCallback(taskFinishReturn));
	}
	
	/// <summary>
	/// Any value other than 1 shows currentTaskCard, so 0 and 2 behave the same here.
	/// </summary>
	public static int showMode = 0;
	//data til ui.
	public void freshUI(){
		//0,完成卡片,1,查看卡片,2察看赠送卡片
		ParentTaskCard data = null;
		if(showMode == 0 ){
			data =ParentTaskCardManager.getInstance().currentTaskCard;
		}else if(showMode == 1){
			//没有临时操作，而是使用new的服务器数据现实在ui上
			data =	ParentTaskCardManager.getInstance().newRecevieList.getValueByIndex(showCardIndex);
		}else{
			data = ParentTaskCardManager.getInstance().currentTaskCard;
		}

		// The selected card must be non-null, or this first access throws.
		lblTitle.text = UIUtil.LabelTextBold(data.taskData.title);
		
		// An empty picName falls back to the generic card image under Resources/taskcard.
		string picName = data.taskData.picName.Length>0 ? data.taskData.picName:"任务卡_通用";
		print("picName:"+picName);
		textureIcon.mainTexture = (Texture2D)Resources.Load("taskcard/"  + picName,typeof(Texture2D));
        lblDes.text = data.taskData.des_1;

		// Rounding is away from zero, so 2.5 gives 3 stars rather than banker's 2.
		starDifficulty.setCurrentNum((int)(System.Math.Round(data.taskData.difficultyValue,System.MidpointRounding.AwayFromZero)));
		
		starIntimacy.setCurrentNum((int)(System.Math.Round(data.taskData.intimacyValue,System.MidpointRounding.AwayFromZero)));
		
        lblLastDays.text = string.Empty+ data.insistDays;
		lblCompleteDays.text = string.Empty+data.completeDays;
		// The finished state comes from the card shown.
		if(data.isCompleteToday){//显示完成
			// A card completed today shows the finish mark and the back button. Otherwise only the
			// finish button is shown.
			sptFinishIcon.gameObject.SetActive(true);
			btnBack.gameObject.SetActive(true);
			btnFinish.gameObject.SetActive(false);
		}else{
			sptFinishIcon.gameObject.SetActive(false);
			btnBack.gameObject.SetActive(false);
			btnFinish.gameObject.SetActive(true);
		}
		
	}
	
	//把已完成卡比在今天完成，发送给服务器
	//完成任务回调
	private void OnOverClick(GameObject go){
		// The ID sent is always currentTaskCard's, whichever card showMode displayed. The
		// reference is cleared right after sending.
		NetTest.taskFinish (ParentTaskCardManager.getInstance ().currentTaskCard.ID);
		ParentTaskCardManager.getInstance().currentTaskCard = null;
	}
	//回退
	private void OnBackClick(GameObject go){
		ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TaskList);
	}
	
	private void taskFinishReturn(string strEvent,string args)
	{
	
		// popStillScene is called for the task list scene before gotoScene opens it.
		ParentScenesManager.getInstance().popStillScene(ParentScenesManager.Scene_TaskList, true);
		ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TaskList);
	}
	

}
