/*
 * Shows the chosen answers and an explanation for the current talk. getShowItemFromProgressStr
 * supplies the nodes, and label i gets node i's answer text.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIParentTxyResultDetail : MonoBehaviour {

	public UILabel[] lblChoises;
	public UILabel lblExplain;

	// Use this for initialization
	void Start () {
		print (UIParentTxyResult.PageMode);
		refreshUI ();
		UIParentHeader.getInstance ().setHeader (1, ParentGameTxyManager.getInstance().talkInfoList.getValue(ParentGameTxyManager.getInstance().talkID).talkName, true, "关闭", UIParentHeader.getInstance ().closeGame);
	}
	
	// Update is called once per frame
	void Update () {
	}

	private void refreshUI(){
		List<ParentGameTxyTreeNode> list = ParentGameTxyManager.getInstance ().getShowItemFromProgressStr ();
		
		// The list must not be longer than lblChoises. Any labels left over keep their prefab
		// text.
		for(int i=0;i<list.Count;i++){
			lblChoises [i].text = UIUtil.LabelTextBold(list[i].answerBtnContent);
		}
		lblExplain.text = ParentGameTxyManager.getInstance ().resultDetail;
	}



}
