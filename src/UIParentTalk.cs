/*
 * Runs a branching parent–child chat scene. Start makes the cache folders, loads the talk's CSV
 * from the local cache or the web, and registers handlers for events "301" and "9". When "301"
 * arrives, initUI resets ParentTalkManager, wires the buttons and starts choseNode at the tree's
 * root. choseNode shows a node's lines as timed chat bubbles, then either offers the child nodes
 * as answer buttons or, at a leaf, shows the result button. An answer click runs choseNode on the
 * chosen child. talkOver ends the talk: in standalone mode it opens the result scene at once,
 * otherwise it sends the result and waits for event "9".
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class UIParentTalk : MonoBehaviour {
	public UIScrollView svTalk;
	//talk list
	public GameObject	childTalkItemPrefab;
	public GameObject	parentTalkItemPrefab;
	//response buttons
	public UIButton[] answerTalkBtnList;
	public UILabel[] answerTalkLblList;
	//confirm window
	public GameObject confirmObj;
	public UILabel lblConfirm;
	//result window
	public UIValueStar satisfactionValue;
	//big title
	public UILabel lblTalkTitle;
	public GameObject bgBig;
	public GameObject bgSmall;
	public GameObject answerListGo;
	public GameObject btnResult;
	public GameObject waitAni;
	
	public UITexture txtSceneBg;
	/// <summary>
	/// Image cache folder, set in Start. Each cached image is stored under this folder, named by
	/// the hash code of its URL.
	/// </summary>
	private string filePath;

	private string path = string.Empty;
	private void Start () {
		//creat local list files path
		path = Application.persistentDataPath +"/TalkContentTxt/"; //temp file path
		// CSV cache folder under persistentDataPath. SetAsyncCsvFile checks it for a local copy
		// before downloading.
		if(!Directory.Exists(path)){
			Directory.CreateDirectory(path);
		}

		//read file content from locol
		SetAsyncCsvFile(ParentTalkManager.getInstance().talkTitleList.getValue(ParentTalkManager.getInstance().talkID).url, path);
		
		
		//install net handle
		ParentEventManager.Instance.AddEvent("301",new ParentEventManager.EventCallback(csvFileReturn));
		// Event "9" answers the talkResult call made in talkOver. The "301" handler registered
		// just above starts initUI.
		ParentEventManager.Instance.AddEvent ("9",new ParentEventManager.EventCallback(talkResultReturn));
		//install header
		UIParentHeader.getInstance().setHeader(1,ParentTalkManager.getInstance().talkTitleList.getValue(ParentTalkManager.getInstance().talkID).talkName,true,"关闭",new UIParentHeader.BtnCallback(UIParentHeader.getInstance().closeGame));

		//creat background image folder
		filePath = Application.persistentDataPath + "/TalkImage/";
		if (!Directory.Exists(filePath)) {
			Directory.CreateDirectory(filePath);
		}
	}
	/// <summary>
	/// Runs only from the "301" handler, so the talk data is in place before the tree is read.
	/// </summary>
	private void initUI(){
		ParentTalkManager.getInstance().initTaklManager();
		ParentTalkManager.getInstance().resultStr = string.Empty;
		foreach(UIButton response in answerTalkBtnList){
			// Every answer button shares one handler. The chosen child index comes from the last
			// character of the button's object name.
			UIEventListener.Get (response.gameObject).onClick = answerTalkBtnDown;
		}
		//load talk bg
		StartCoroutine (choseNode (ParentTalkManager.getInstance ().talkTree.rootNode));
		// currentTalk is read after choseNode has been started on the root node.
		loadImageUrl(ParentTalkManager.getInstance().currentTalk.talkBg,txtSceneBg);
		//init confirm window
		confirmObj.SetActive(true);
		// The confirm window is activated first because GetComponentInChildren skips inactive
		// objects by default; it is hidden again right after its button is wired.
		UIEventListener.Get(confirmObj.GetComponentInChildren<UIButton>().gameObject).onClick = confirmDown;
		
		confirmObj.SetActive(false);
		btnResult.SetActive(false);
		waitAni.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnDestroy(){
		// Unregisters the two handlers added in Start, built from the same methods, so replies
		// arriving after this scene is gone do not reach it.
		ParentEventManager.Instance.RemoveEvent("301",new ParentEventManager.EventCallback(csvFileReturn));
		ParentEventManager.Instance.RemoveEvent ("9",new ParentEventManager.EventCallback(talkResultReturn));
	}
	//whene user click, choose which node will be open.
	IEnumerator choseNode(ParentTreeNode node){
		// The node's progress is recorded and logged to the server before anything is shown.
		ParentTalkManager.getInstance().setProgress(node.nodeId);
		ParentTalkManager.getInstance().serverRecordLog();//record to server.
		answerListGo.SetActive(false);//隐藏回答按钮
		//cell op range
		Vector4 range = svTalk.GetComponent<UIPanel>().baseClipRegion;
		svTalk.GetComponent<UIPanel>().baseClipRegion = new Vector4(range.x,-60,range.z,1500);
		svTalk.ResetPosition();
		ParentTalkManager.getInstance().talkTree.setCurrentNode(node.nodeId);
		foreach(string talkStr in node.answerTalkList){
			if(talkStr.Length>0){
				// A line is "speaker:text" or "speaker:expression:text". "f:3:Hi" gives type 1,
				// expression 3 and content "Hi"; "m:Hi" gives type 2 and expression 0. With any
				// other count, the second part must parse as an int and only the third part is
				// shown.
				string[] strdata = talkStr.Split(':');
				int itemType =0;//使用expressionID当对话气泡底色使用.
				int itemExpression = 0;
				string itemContent = string.Empty;
				if(strdata.Length==2){
					itemType = getTalkItemTypeBy(strdata[0]);
					itemExpression = 0;
					itemContent = strdata[1];
				}else{
					itemType = getTalkItemTypeBy(strdata[0]);
					itemExpression = int.Parse(strdata[1]);
					itemContent = strdata[2];
				}
				// Each line stays for a time that grows with its length: 20 characters wait 20 ×
				// 0.19 = 3.8 seconds before the next line.
				addTalkItem(itemContent,itemType,itemExpression);
				//waite for ending
				yield return new WaitForSeconds(itemContent.Length*0.19f);
			}
		}
		
		//the last sentence
		if(!node.isLeaf){
			// The question uses type 0, so it is drawn with the child bubble prefab.
			if(node.questionConetnt.Length>0){//the question
				addTalkItem(node.questionConetnt,0,node.answerExpressionID);
			}
			//wait for the question to the end
			yield return new WaitForSeconds(1.5f);
			//show anser list
			answerListGo.SetActive(true);
			Vector4 range1 = svTalk.GetComponent<UIPanel>().baseClipRegion;
			svTalk.GetComponent<UIPanel>().baseClipRegion = new Vector4(range1.x, 190, range1.z, 1000);
			svTalk.ResetPosition();
			
			// Only as many labels as the current node has children get text and an enabled
			// collider. Labels past that count are left as they were.
			for(int i=0;i<ParentTalkManager.getInstance().talkTree.currentNodeChildList.Count;i++){
				answerTalkLblList[i].gameObject.GetComponentInParent<BoxCollider>().enabled = true;
				answerTalkLblList[i].text = UIUtil.LabelTextBold(ParentTalkManager.getInstance().talkTree.currentNodeChildList[i].answerBtnContent);
			}
		}else{
			// At a leaf, the first three answer labels are blanked.
			for(int i=0;i<3;i++){
				answerTalkLblList[i].text = string.Empty;
			}
		}
		//when it's ending
		if(node.isLeaf){
			// The result button appears two seconds after the last line. Invoke finds the method
			// by name.
			Invoke("showResultButton",2.0f);
		}
	}

	//judg the item type by string 
	public int getTalkItemTypeBy(string s){
		// Any code other than "f" or "m" gives 0, the same as "c".
		int type= 0;
		if(s == "c"){
			type = 0;
		}
		if(s=="f"){
			type = 1;
		}
		if(s == "m"){
			type = 2;
		}
		return type;
	}
	//add chat bubble to scrollview
	public void addTalkItem(string _content,int _type,int _expressionID){
		waitAni.SetActive(false);
		//add to data list
		ParentTalkItem talkItem = new ParentTalkItem ();
		talkItem.talkType = _type;
		talkItem.content = _content;
		talkItem.expressionID = _expressionID;
		ParentTalkManager.getInstance().addTalkItem(talkItem);
		//add prefab
		UITalkItem  item = NGUITools.AddChild (svTalk.gameObject, talkItem.talkType == 0 ? childTalkItemPrefab : parentTalkItemPrefab).GetComponent<UITalkItem> ();
		item.talkData = talkItem;
	//	物体排列
		Vector3 v = item.transform.localPosition;
		// Bubbles stack 200 units apart. The count is read after the item is added, so the first
		// bubble sits at -200 and the third at -600.
		item.transform.localPosition = new Vector3 (v.x, -200 * ParentTalkManager.getInstance().talkItemList.Count, v.z);
		svTalk.ResetPosition ();
		// addTalkItem hides the wait animation and shows it again 0.5 seconds later, so it appears
		// only in the pause between bubbles.
		Invoke ("showWaitAni", 0.5f);
	}
	public void showWaitAni(){
		waitAni.SetActive(true);
	}
	//all awsq button response from here
	public void answerTalkBtnDown(GameObject go){
		
		// Example: a button named "...2" selects currentNodeChildList[2]. Both branches below
		// start choseNode on the same child.
		int node = int.Parse(go.gameObject.name.Substring(go.gameObject.name.Length-1));
		ParentTreeNode nodeData = ParentTalkManager.getInstance().talkTree.currentNodeChildList[node];
		if(nodeData.isLeaf){
			
			StartCoroutine (choseNode(ParentTalkManager.getInstance().talkTree.currentNodeChildList[node]));
		}else{
			StartCoroutine (choseNode(ParentTalkManager.getInstance().talkTree.currentNodeChildList[node]));
		}
	}
	//show the big button when first part end/result come
	public void showResultButton(){
		Vector4 range = svTalk.GetComponent<UIPanel>().baseClipRegion;
		svTalk.GetComponent<UIPanel>().baseClipRegion = new Vector4(range.x,-2,range.z,1378);
		svTalk.ResetPosition();
		btnResult.SetActive(true);
		waitAni.SetActive(false);
	}
	//all over and back to list scene
	public void talkOver(){
		ParentTreeNode progrssNode = ParentTalkManager.getInstance().talkTree.currentNode;
		
		// In standalone mode the result scene opens directly. Otherwise talkResult is sent with
		// the progress content, and the scene changes when event "9" replies.
		if (ParentAppConfig.bAlone) {
			
			ParentScenesManager	.getInstance().gotoScene(ParentScenesManager.Scene_TalkResult);
			
		} else {
			GameNetService.talkResult(
				ParentMethodManager.getInstance().CurrentMethod.CurrentGameInfo.id, ParentTalkManager.getInstance().getProgressContent() ,"0");
		}
	}
	
	public void confirmDown(GameObject go){
		confirmObj.SetActive(false);
	}
	public void resultDown(){
			talkOver();
	
	}
	
	private void talkResultReturn(string strEvent,string args)
	{
		ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TalkResult);
	}
	
	private void csvFileReturn(string strEvent,string args)
	{
		initUI();
	}
	
	//下载游戏8的素材
	public void SetAsyncCsvFile(string url, string path){		
		// The local copy is named path plus the URL's hash code. If it exists it is read,
		// otherwise the CSV is downloaded.
		if(!File.Exists(path+url.GetHashCode())){
			StartCoroutine(CvsFileUtil.DownLoadGame8CsvFromWeb(url,path));
		}else{
			StartCoroutine(CvsFileUtil.LoadFromLocalGame8CsvFile(url,path));
		}
	}
	
	public void loadImageUrl(string url,UITexture texture){
		SetAsyncImage (url,texture);
	}
	//判断本地文件是否存在
	private void SetAsyncImage(string url,UITexture texture){
		if (!File.Exists (filePath + url.GetHashCode ())) {
			StartCoroutine (DownloadImage (url, texture));
		}else{
			StartCoroutine(LoadLocalImage (url, texture));
		}
	}
	
	//在线下载
	private IEnumerator DownloadImage(string url,UITexture texture){
		// On a download error the coroutine stops and the texture stays unchanged. On success the
		// image is saved as PNG under its hash name and then shown.
		WWW www = new WWW (url);
		yield return www;
		if (www.error != null)
			yield break;
		Texture2D image = www.texture;
		byte[] pngData = image.EncodeToPNG();
		File.WriteAllBytes (filePath + url.GetHashCode(), pngData);
		texture.mainTexture = image;
	}
	
	//本地文件读取
	private IEnumerator LoadLocalImage(string url,UITexture texture){
		// The filePath field itself is replaced here with a file URL to the cached image.
		filePath = "file:///" + filePath + url.GetHashCode();
		
		WWW www = new WWW (filePath);
		yield return www;
		texture.mainTexture = www.texture;
	}
	
}
