/*
 * Lists the talk scenes of the current game. Start asks the server for the list; when event "106"
 * arrives, refreshList rebuilds one row per entry of ParentGameTxyManager.talkInfoList. Event
 * "100" jumps to the result scene instead. Entering the page resets the shared result-page mode to
 * 0.
 */
using UnityEngine;
using System;
using LitJson;

public class UIParentTxyList : MonoBehaviour {

	public GameObject listContentGo;
	public GameObject listItemPrefab;

	void Awake() {
	}

	// Use this for initialization
	void Start () {
		GameNetService.getTxySceneList (ParentMethodManager.getInstance().CurrentMethod.CurrentGameInfo.id);
		ParentEventManager.Instance.AddEvent("106", gameListReturn);
		ParentEventManager.Instance.AddEvent("100", gameResultReturn);
		
		UIParentHeader.getInstance ().setHeader (1, "听心语", true, "关闭", UIParentHeader.getInstance ().closeGame);

		// Mode 0 holds until a row's review (2) or redo (1) button changes it.
		UIParentTxyResult.PageMode = 0;
	}

	void OnDestroy(){
		Debug.Log ("destroy");
		ParentEventManager.Instance.RemoveEvent("106", gameListReturn);
		ParentEventManager.Instance.RemoveEvent("100", gameResultReturn);
	}
	// Update is called once per frame
	void Update () {
	}

	private void refreshList(){
		// Old rows are removed first, so repeated "106" events don't stack duplicates.
		cleanList ();

		int index = 0;

		if (ParentGameTxyManager.getInstance ().talkInfoList != null) {
			DictionaryList<string, ParentGameTxyTalkInfo> dicList = ParentGameTxyManager.getInstance ().talkInfoList;
			for (int i = 0; i < dicList.Length (); i++) {
				string key = dicList.keyList [i];
				Debug.Log(dicList.getValue(key).talkName + "_________________++++++++++++++++++++++++++++++++++");
				UIParentTxyListItem listItem = NGUITools.AddChild (listContentGo, listItemPrefab).GetComponent<UIParentTxyListItem> ();
				// Rows are numbered from 1 for display.
				listItem.setData (dicList.dictionary [key], i+1);
				
				var obj = listItem.transform.localPosition;
				index = listItem.GetComponent<UISprite>().height;
				// Y is 1280 - (height + 22) * i, e.g. 150-high rows sit at 1280, 1108, 936.
				listItem.transform.localPosition = new Vector3 (obj.x, 1280-(listItem.GetComponent<UISprite>().height+22)*i, obj.z);
			}
		}
	}
	
	private void cleanList(){
		// Only children carrying UIParentTxyListItem are destroyed.
		UIParentTxyListItem[] itemArr = listContentGo.GetComponentsInChildren<UIParentTxyListItem>();
		foreach (UIParentTxyListItem item in itemArr) {
			UnityEngine.Object.Destroy(item.gameObject);
		}
	}

	private void gameListReturn(string strEvent, string args){
		refreshList ();
	}

	private void gameResultReturn(string strEvent, string args){
		ParentScenesManager.getInstance ().gotoScene (ParentScenesManager.Scene_GameTxyResult);
	}
}
