/*
 * One talk-list row. setContent stores the row's number, id and name and fills its labels.
 * gotoTalk sends an analytics event, stores the id as ParentTalkManager.talkID and opens the talk
 * scene, which reads that id.
 */
using UnityEngine;


public class UIParentTalkListItem : MonoBehaviour {
	
	public string talkName;
	public int talkIndex;
	public int talkId;
	public UILabel lblName;
	public UILabel lblIndex;
	private UIButton uiButton;
	
	// Use this for initialization
	void Start () {
		uiButton = gameObject.GetComponent<UIButton>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void setContent(int index,int id , string talkName){
		talkIndex = index;
		talkId = id;
		this.talkName = talkName;
		lblName.text = UIUtil.LabelTextBold(this.talkName);
		lblIndex.text = UIUtil.LabelTextBold("" + talkIndex);
	}
	
	/* @Discrip 进入对应测评*/
	public void gotoTalk(){
		//自定义参数(防多次层叠)：<游戏ID> <标签> <游戏名> <进入>
		UmengAnalysis.instance.GameBegin("8");
		ParentTalkManager.getInstance().talkID = talkId;

		ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Talk);
	}
}
