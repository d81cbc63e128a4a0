/*
 * Prompt entry that opens the home page and asks it to scroll 700 units down once its course lists
 * are built.
 */
using UnityEngine;

public class UIParentGotoFirstPageWithoutBgItem : MonoBehaviour {
	
	/// <summary>
	/// 设置跳转到主界面的文本
	/// </summary>
	public UILabel lb_GotoFirstPage;
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	public void SetContent(){
		lb_GotoFirstPage.text = UIUtil.LabelTextBold("家庭教育的任务，\n首先是                                   ");
	}
	
	public void GotoFirstPageDown(){
		
		ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_FirstPage);
		// Read and cleared by BeforeSixQualityCourseRefresh on the home page.
		UIParentFirstPageManage.isFromnoPlanButton=true;
	}
}
