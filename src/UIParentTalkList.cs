/*
 * Shows the list of talk topics. Start asks the server for the list and registers event "300",
 * whose handler refreshList builds one row per entry in talkTitleList. Rows are stacked from a
 * fixed top, and the button group is placed just below the last row.
 */
using UnityEngine;
/* @Discrip 话题对话列表界面控制*/

public class UIParentTalkList : MonoBehaviour {
	//游戏列表内容
	public GameObject listContentGo;
	public GameObject listItemPrefab;
	//列表按钮组
	public GameObject listItemBtnGroupGo;
	private string path;
	private string animText = string.Empty;
	// Use this for initialization
	void Start () {
		//--------退出刷新游戏8----------
		GameNetService.Game8ReRequestLsit(ParentMethodManager.getInstance().CurrentMethod.CurrentGameInfo.id);
		//--------退出刷新游戏8----end
		ParentEventManager.Instance.AddEvent ("300",new ParentEventManager.EventCallback(AllGame8LsitReturn));
		//header
		UIParentHeader.getInstance().setHeader(1,"解决家庭分歧",true,"关闭",UIParentHeader.getInstance().closeGame);
	}
	
	void OnDestroy()
	{
		ParentEventManager.Instance.RemoveEvent("300",new ParentEventManager.EventCallback(AllGame8LsitReturn));
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	//话题对话列表
	private void refreshList(){
		// Holds the last row's sprite height, which is then used to place the button group.
		int itemHeight = 0;
		
		DictionaryList<int,ParentTalkInfo> tempList = ParentTalkManager.getInstance().talkTitleList;
		
		// Rows follow keyList order; the number shown on each row is its position plus one.
		for(int i=0;i<tempList.Length();i++){
			int key = tempList.keyList[i];
			string	name = tempList.dictionary[key].talkName;
			UIParentTalkListItem	item = NGUITools.AddChild(listContentGo,listItemPrefab).GetComponent<UIParentTalkListItem>();
			item.setContent(i+1,key,name);
			Vector3 v = item.transform.localPosition;
			itemHeight = item.GetComponent<UISprite>().height;
			// Rows step down by sprite height plus 22 from y 796. With a height of 100, the third
			// row sits at 796 - 122 × 2 = 552.
			item.transform.localPosition = new Vector3(v.x,
		                                           796-(itemHeight+22)*i,
		                                           v.z);
		}
		Vector3 v1 = listItemBtnGroupGo.transform.localPosition;
		// The button group sits one step below the last row. For an empty list, itemHeight stays 0
		// and the group sits at 796.
		listItemBtnGroupGo.transform.localPosition = new Vector3(v1.x,796-(itemHeight+22)*tempList.Length(),v1.z);
	}
	
	/* @Discrip 查看简介跳转*/
	public  void trainInfoDown(){
		ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_MethodDetail);
	}

	
	private void AllGame8LsitReturn(string strEvent,string args)
	{
		refreshList();
	}
}
