/*
 * Runs a branching, chat-style conversation for the talk selected in ParentGameTxyManager. Start
 * creates a local cache folder and asks CvsFileUtil to download or load the CSV for the talk. The
 * UI is only built once event "301" arrives: InitUI calls initTalkManager and starts choseNode at
 * the tree's root. choseNode plays a node's lines as chat bubbles, paced by their length, and then
 * either offers the node's children as answer buttons or, at a leaf, shows the result button after
 * a delay. Each answer records the chosen node and replays choseNode on it. The result button
 * posts the progress with game4Result, and event "104" moves to the result scene.
 */
using System;
using System.IO;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIParentTxy : MonoBehaviour {

	public UIScrollView svTalk;

	public GameObject childTalkItemPrefab;
	public GameObject parentTalkItemPrefab;

	public UIButton[] answerTalkBtnList;
	public UILabel[] answerTalkLblList;

	public GameObject bgBig;
	public GameObject bgSmall;

	public GameObject answerListGo;

	public GameObject btnResult;

	public GameObject waitAni;

	/// <summary>
	/// Cache folder for the talk CSV, set in Start and passed to LoadCsvFile.
	/// </summary>
	private string path;

	void Awake() {
	}

	// Use this for initialization
	void Start () {
		path = Application.persistentDataPath + "/TxyTalkNew/";
		if (!Directory.Exists (path)) {
			Directory.CreateDirectory (path);
		}

		// The talk's description is passed as the CSV source. Nothing is drawn here; InitUI waits
		// for the handler registered for "301" below.
		LoadCsvFile(ParentGameTxyManager.getInstance().talkInfoList.getValue(ParentGameTxyManager.getInstance().talkID).description, path);

		ParentEventManager.Instance.AddEvent("301", CsvFileReturn);
		ParentEventManager.Instance.AddEvent("104", talkResultReturn);
		
		UIParentHeader.getInstance ().setHeader (1, ParentGameTxyManager.getInstance().talkInfoList.getValue(ParentGameTxyManager.getInstance().talkID).talkName, true, "关闭", UIParentHeader.getInstance ().closeGame);
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnDestroy(){
		Debug.Log ("destroy");
		// The event manager is a shared singleton, so both handlers are removed here; otherwise
		// they would keep firing into this destroyed component.
		ParentEventManager.Instance.RemoveEvent("301", CsvFileReturn);
		ParentEventManager.Instance.RemoveEvent("104", talkResultReturn);
	}

	private void InitUI(){
		// This must run before choseNode, because choseNode reads talkTree.rootNode.
		ParentGameTxyManager.getInstance().initTalkManager ();
		ParentGameTxyManager.getInstance().resultStr = "";

		for (int i = 0; i < answerTalkBtnList.Length; i++) {
			UIButton uiButton = answerTalkBtnList[i];
			// All answer buttons share one handler, which tells them apart by the last character
			// of the button's GameObject name.
			UIEventListener.Get (uiButton.gameObject).onClick = answerTalkBtnDown;
		}

		StartCoroutine (choseNode (ParentGameTxyManager.getInstance ().talkTree.rootNode));

		btnResult.SetActive (false);
		waitAni.SetActive (false);
	}

	IEnumerator choseNode(ParentGameTxyTreeNode node){

		for (int i = 0; i < answerTalkLblList.Length; i++) {
			// Answer colliders stay off while lines play, so no answer can be picked mid-talk; the
			// non-leaf branch turns them back on.
			answerTalkLblList[i].gameObject.GetComponentInParent<BoxCollider>().enabled = false;
			answerTalkLblList[i].text = "";
		}
		bgSmall.SetActive (false);
		bgBig.SetActive (true);

		answerListGo.SetActive (false);
		
		Vector4 range = svTalk.GetComponent<UIPanel>().baseClipRegion;//带有 浮点数类型 参数 
		// Enlarges the clip region (y -60, height 1500) while the answer list is hidden; the
		// non-leaf branch shrinks it to y 190, height 1000.
		svTalk.GetComponent<UIPanel>().baseClipRegion = new Vector4(range.x,-60f,range.z,1500f);
		svTalk.ResetPosition ();

		// The current node is set first, because currentNodeChildList below and in
		// answerTalkBtnDown is read from it.
		ParentGameTxyManager.getInstance ().talkTree.setCurrentNode (node.nodeId);

		foreach (string talkStr in node.answerTalkList) {
			if(talkStr.Length > 0){
				// A line is "speaker:content" or "speaker:expression:content", e.g. "f:2:Hi" gives
				// type 1, expression 2, content "Hi". With three or more parts the second must
				// parse as an int and only the third is shown. A nonempty line needs at least one
				// colon, or strdata[1] is out of range.
				string[] strdata = talkStr.Split(':');

				int itemType = 0;
				int itemExpression = 0;
				string itemContent = "";

				if(strdata.Length == 2){
					itemType = getTalkItemTypeBy (strdata [0]);
					itemExpression = 0;
					itemContent = strdata [1];
				}else{
					itemType = getTalkItemTypeBy (strdata [0]);
					itemExpression = int.Parse(strdata [1]);
					itemContent = strdata [2];
				}

				addTalkItem(itemContent, itemType, itemExpression);
				// Pause scales with length at 0.1 s per character, e.g. 30 characters wait 3 s
				// before the next line.
				yield return new WaitForSeconds (itemContent.Length * 0.1f);
			}
		}

		if (!node.isLeaf) {
			yield return new WaitForSeconds (0.75f);
			
			
			bgSmall.SetActive (true);
			bgBig.SetActive (false);

			answerListGo.SetActive (true);
			Vector4 range1 = svTalk.GetComponent<UIPanel>().baseClipRegion;//带有 浮点数类型 参数 
			svTalk.GetComponent<UIPanel>().baseClipRegion = new Vector4(range1.x, 190f,range1.z,1000f);
			svTalk.ResetPosition ();
			// Label i shows child i, matching the index that answerTalkBtnDown parses from the
			// button name. The child count must not exceed the number of labels.
			for (int i = 0; i < ParentGameTxyManager.getInstance ().talkTree.currentNodeChildList.Count; i++) {
				answerTalkLblList[i].gameObject.GetComponentInParent<BoxCollider>().enabled = true;
				answerTalkLblList[i].text = UIUtil.LabelTextBold(ParentGameTxyManager.getInstance ().talkTree.currentNodeChildList [i].answerBtnContent);
			}
		}else{
			for(int i=0;i<answerTalkLblList.Length;i++){
				answerTalkLblList[i].text = "";
			}
		}
		
		if (node.isLeaf) {
			// Invoked by name, so the result button appears 2 s after a leaf's last line.
			Invoke("showResultButton",2f);
		}
	}

	//类型转换
	public int getTalkItemTypeBy(string s){
		// Unknown speaker codes fall back to 0, so they get the child prefab.
		int resultCode = 0;//child

		if (s == "c") {
			resultCode = 0;//child
		}
		if (s == "f") {
			resultCode = 1;//father
		}
		if (s == "m") {
			resultCode = 2;//mom
		}

		return resultCode;
	}

	//添加对话
	public void addTalkItem(string _content, int _type, int _expressionID){

		// Hides the waiting indicator and records the line in the manager. Type 0 uses the child
		// prefab; types 1 and 2 use the parent prefab.
		waitAni.SetActive (false);

		ParentGameTxyTalkItem talkItem = new ParentGameTxyTalkItem ();
		talkItem.talkType = _type;
		talkItem.content = _content;

		talkItem.expressionID = _expressionID;

		ParentGameTxyManager.getInstance ().addTalkItem (talkItem);

		UITxyTalkItem item = NGUITools.AddChild (svTalk.gameObject, talkItem.talkType == 0 ? childTalkItemPrefab : parentTalkItemPrefab).GetComponent<UITxyTalkItem>();
		item.talkData = talkItem;
		var obj = item.transform.localPosition;
		// Y is -200 times the manager's item count after adding, e.g. the third item sits at -600.
		item.transform.localPosition = new Vector3 (obj.x, -200 * ParentGameTxyManager.getInstance ().talkItemList.Count, obj.z);

		svTalk.ResetPosition ();
		// Turns the indicator back on 0.5 s later, so it shows between lines until the next
		// addTalkItem hides it.
		Invoke ("showWaitAni", 0.5f);
	}

	public void showWaitAni(){
		waitAni.SetActive (true);
	}

	public void answerTalkBtnDown(GameObject go){
		print (go.gameObject.name);

		// The name's last character must be a digit. A name ending in "1" selects
		// currentNodeChildList[1].
		int choise = int.Parse (go.gameObject.name.Substring (go.gameObject.name.Length - 1));

		ParentGameTxyTreeNode node = ParentGameTxyManager.getInstance().talkTree.currentNodeChildList [choise];
		
		// Progress and the server log record the node before it plays.
		ParentGameTxyManager.getInstance ().setProgress (node.nodeId);
		ParentGameTxyManager.getInstance ().serverRecordLog (node.nodeId);

		if (node.isLeaf) {
			print ("当前已经是叶子节点拉！！！");
			
			StartCoroutine (choseNode (ParentGameTxyManager.getInstance ().talkTree.currentNodeChildList [choise]));
			
		}else{
			StartCoroutine(choseNode(ParentGameTxyManager.getInstance().talkTree.currentNodeChildList[choise]));
		}

	}

	public void showResultButton(){
		Vector4 range = svTalk.GetComponent<UIPanel>().baseClipRegion;
		// Sets a middle clip size (y -2, height 1378) once the answer area is gone.
		svTalk.GetComponent<UIPanel>().baseClipRegion = new Vector4(range.x,-2f,range.z,1378f);
		svTalk.ResetPosition ();
		btnResult.SetActive (true);
		waitAni.SetActive (false);
	}


	//谈话结束
	public void talkOver(){
		ParentGameTxyTreeNode node = ParentGameTxyManager.getInstance ().talkTree.currentNode;
		
		//0 新谈话 1 已有谈话
		string type = ParentMethodManager.getInstance ().CurrentMethod.CurrentGameInfo.IsFirstTime ? "0" : "1" ;
		// The reply is handled by talkResultReturn, which is registered for "104".
		GameNetService.game4Result (ParentMethodManager.getInstance ().CurrentMethod.CurrentGameInfo.id,ParentGameTxyManager.getInstance().getProgressContent(),type);
	}

	IEnumerator wait(float time){
		yield return new WaitForSeconds(time);
		print ("...");
	}

	public void resultDown(){
		talkOver ();
	}

	private void talkResultReturn(string strEvent, string args){
		ParentScenesManager.getInstance ().gotoScene (ParentScenesManager.Scene_GameTxyResult);
	}

	private void CsvFileReturn(string strEvent, string args) {
		InitUI ();
	}

	//第一个参数是表格上的下载网址，第二个参数是本地保存文件的文本库目录
	public void LoadCsvFile(string url, string path) {
		// The cache file name is path plus the URL's hash code, so the same URL finds the same
		// file. Either branch's coroutine comes from CvsFileUtil.
		if (!File.Exists (path + url.GetHashCode ())) {
			//如果本地没有文件开始下载
			StartCoroutine (CvsFileUtil.DownLoadTxyCsvFromWeb (url, path));

		} else{
			StartCoroutine (CvsFileUtil.LoadFromLocalTxyCsvFile (url, path));
		}

	}
	
		
	public void GotoMethodDetailPage(){
		ParentScenesManager.getInstance().backToLastKeyScene();
	}
}
