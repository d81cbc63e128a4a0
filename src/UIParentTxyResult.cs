/*
 * Shows the score sprite and summary text held in ParentGameTxyManager after a talk. It also marks
 * the current method finished and sets flags read by other pages. The detail button either opens
 * the detail scene directly (PageMode 1) or loads the talk CSV and waits for event "301" to
 * rebuild the tree first. The next button advances the day progress or starts the method's next
 * game.
 */
using System.IO;
using UnityEngine;

public class UIParentTxyResult : MonoBehaviour {

	public UISprite sptScore;
	public UILabel lblContent;

	/// <summary>
	/// Static mode shared across scenes: 0 from the list page, 1 from redo, 2 from review.
	/// </summary>
	public static int PageMode;

	private string path;

	void Awake() {
	}
	// Use this for initialization
	void Start () {
		// This cache folder is "/TxyTalk/", separate from the "/TxyTalkNew/" folder the talk scene
		// uses.
		path = Application.persistentDataPath + "/TxyTalk/";
		if (!Directory.Exists (path)) {
			Directory.CreateDirectory (path);
		}

		ParentMethodManager.getInstance ().CurrentMethodIsFinish ();
		
		UIParentFirstPageManage.isDoPlan = true;
		UIparentMoreCoursePage.isHaveDoPlan = true;
		NetTest.GetGameList();
		refreshUI ();

		ParentEventManager.Instance.AddEvent("301", DetailResultPage);
		

		UIParentHeader.getInstance ().setHeader (1, ParentGameTxyManager.getInstance().talkInfoList.getValue(ParentGameTxyManager.getInstance().talkID).talkName, true, "关闭", UIParentHeader.getInstance ().closeGame);
	}

	void OnDestroy(){
		ParentEventManager.Instance.RemoveEvent("301", DetailResultPage);
	}
	
	// Update is called once per frame
	void Update () {
	}

	private void refreshUI(){
		// resultScore is used directly as a sprite name.
		sptScore.spriteName = ParentGameTxyManager.getInstance ().resultScore;
		lblContent.text = UIUtil.LabelTextBold(ParentGameTxyManager.getInstance().resultStr);
	}

	public void btnDetailDown(){
		// In mode 1 the tree from the play just finished is still loaded. In every other mode it
		// must be rebuilt from the CSV.
		if (PageMode == 1) {
			ParentScenesManager.getInstance ().gotoScene (ParentScenesManager.Scene_GameTxyResultDetail);
		} else {
			SetAsyncCsvFile(ParentGameTxyManager.getInstance().talkInfoList.getValue(ParentGameTxyManager.getInstance().talkID).description,path);
			Debug.Log ("8i089-09-09++++++++++++++++");
		}
	}

	public void btnNextDown(){
		if (ParentDayProgressManager.getInstance().isInDayProgress) {
			ParentDayProgressManager.getInstance().nextProgress();
		} else {
			ParentGameManager.getInstance ().startNextGameInMethod ();
		}
	}

	private void SetAsyncCsvFile(string url, string path) {
		// Same lookup as the talk scene: path plus URL hash code, download if absent, else load
		// locally.
		if (!File.Exists (path + url.GetHashCode ())) {
			//如果本地没有文件开始下载
			StartCoroutine (CvsFileUtil.DownLoadTxyCsvFromWeb (url, path));
			
		} else{
			StartCoroutine (CvsFileUtil.LoadFromLocalTxyCsvFile (url, path));
		}
		
	}

	private void DetailResultPage(string strEvent, string args){
		// The tree is rebuilt from the talk just loaded, which may not be the one last played.
		ParentGameTxyManager.getInstance ().initTalkManager ();
		ParentScenesManager.getInstance ().gotoScene (ParentScenesManager.Scene_GameTxyResultDetail);
	}
}
