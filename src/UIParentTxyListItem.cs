using UnityEngine;
using LitJson;
/// <summary>
/// One row of the talk list. setData stores the talk info and its display number, then redraws.
/// Each button writes the row's talkID into ParentGameTxyManager before leaving, so the next scene
/// reads that talk.
/// </summary>
public class UIParentTxyListItem : MonoBehaviour {
		
	public UILabel lblIndex;
	public UILabel lblName;

	public GameObject goReview;
	public GameObject goRedo;
	public GameObject goStart;
	
	private ParentGameTxyTalkInfo data;
	private int index;

	private string path;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void setData(ParentGameTxyTalkInfo _data,int _index){
		data = _data;
		index = _index;
		refreshUI ();
	}
	
	public void refreshUI(){
		lblIndex.text = UIUtil.LabelTextBold("场景"+index);
		lblName.text = UIUtil.LabelTextBold (data.talkName);
		Debug.Log ("_________________" + data.talkState);
		//隐藏
		if (data.talkState == 0) {
			goStart.SetActive (true);
			goReview.SetActive (false);
			goRedo.SetActive (false);
		} else {
			goStart.SetActive (false);
			goReview.SetActive (true);
			goRedo.SetActive (true);
		}

	}

	public void startDown(){
		UmengAnalysis.instance.GameBegin ("4");
		ParentGameTxyManager.getInstance ().talkID = data.talkID;
		ParentScenesManager.getInstance ().gotoScene (ParentScenesManager.Scene_GameTxy);
	}
	
	public void reviewDown(){
		ParentGameTxyManager.getInstance ().talkID = data.talkID;
		// Asks for the last results of this talk. PageMode 2 makes the result page's detail button
		// load the CSV before showing details.
		GameNetService.getLastGameResults (ParentMethodManager.getInstance ().CurrentMethod.CurrentGameInfo.id, ParentMethodManager.getInstance ().CurrentMethod.CurrentGameInfo.type, data.talkID);
		UIParentTxyResult.PageMode = 2;
	}

	public void redoDown(){
		UmengAnalysis.instance.GameBegin ("4");
		ParentGameTxyManager.getInstance ().talkID = data.talkID;
		ParentScenesManager.getInstance ().gotoScene (ParentScenesManager.Scene_GameTxy);
		// PageMode is static, so setting it after the scene change call still reaches the result
		// page. Mode 1 sends that page's detail button straight to the detail scene.
		UIParentTxyResult.PageMode = 1;
	}

}
