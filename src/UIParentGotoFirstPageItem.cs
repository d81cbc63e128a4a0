/*
 * Prompt entry with bold text that returns to the home page after a plan action.
 */
using UnityEngine;

public class UIParentGotoFirstPageItem : MonoBehaviour {

	/// <summary>
	/// 设置跳转到主界面的文本
	/// </summary>
	public UILabel lb_GotoFirstPage;

	
	// Use this for initialization
	void Start () {
	
	}

	public void SetContent(){
		lb_GotoFirstPage.text = UIUtil.LabelTextBold("家庭教育的任务，首先是");
	}

	public void GotoFirstPageDown(){
		// Saves the Panel_My y position and sets isDoPlan, which makes the home page re-request
		// all course lists.
		ParentCourseManage.GetInstance ().myListPositionChange = GameObject.Find ("Panel_My").GetComponent<UIPanel> ().transform.localPosition.y;
		UIParentFirstPageManage.isDoPlan=true;
		UIparentMoreCoursePage.isHaveDoPlan=true;
		ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_FirstPage);
	}
}
