using UnityEngine;
using System.Collections;

/// <summary>
/// 视频详情页
/// </summary>
public class UIParentCourseDetailPage : MonoBehaviour {
	public UILabel detailLabel;//详情label
	public UILabel parentTestLabel;//孩子测评师
	public UITexture headTexture;//头部图片
	public GameObject relatedCouresContent;//相关课程
	public GameObject relatedCoursePrefabs;//相关课程预制

	public UILabel headTitleLabel;//头部标题
	public GameObject content;//背景图片
	public UIButton moreButton;//更多按钮
	public GameObject testContent;	//请家长测评

	public UIButton returnButton;//返回按钮
	public UITexture contentTxture;//听听孩子的声音

	public UIPanel scrollViewPanel;
	private int normalY;
	private int normalW;

	public UIPanel mainPanel;
	private float originOffset;
	private Vector3 originPostion;
	
	private string headPath = string.Empty;

	public GameObject newUserPoint;//新用户点击

	public UITexture texture_Bg;

	private float distance;//有没有更多图

	public UITexture buttomTexture;//底部面板

	public GameObject listenButton;//是否听听和订阅按钮

	public GameObject buttonButton;//底部按钮

	private ParentsPlan plan;

	public GameObject movieButton;//视频按钮

	public GameObject webViewPrefab;//网页预制
	private UniWebView webView;//加载网页
	
	// Use this for initialization
	void Start () {
		moreButton.gameObject.SetActive (false);
		returnButton.gameObject.SetActive (false);
		ParentEventManager.Instance.AddEvent("1000002",RefreshUIReturn);
		NetTest.CourseDetailRequest ();
		headPath = Application.persistentDataPath + "/ImageCache/";
		if(!System.IO.Directory.Exists(headPath)){
			System.IO.Directory.CreateDirectory(headPath);
		}
		ParentEventManager.Instance.AddEvent ("15",CallBack);

		UIParentHeader.getInstance ().setHeader( 2, null, true, null, null);
		originOffset = mainPanel.clipOffset.y;
		originPostion = mainPanel.gameObject.transform.localPosition;
		// The scroll panel's rect as laid out: ReturnMoreContent sets the panel from it.
		normalY = (int)scrollViewPanel.baseClipRegion.y;
		normalW = (int)scrollViewPanel.baseClipRegion.w;
		mainPanel.GetComponent<UIScrollView> ().enabled = false;
		if(ParentApp.getInstance().isFisrtUse1==0){
			mainPanel.GetComponent<UIScrollView> ().enabled = false;
			newUserPoint.SetActive(true);
		}else{
			mainPanel.GetComponent<UIScrollView> ().enabled = true;
			newUserPoint.SetActive(false);
		}
		webView = null;
	}

	void OnDestroy()
	{
		ParentEventManager.Instance.RemoveEvent("1000002",RefreshUIReturn);
		ParentEventManager.Instance.RemoveEvent ("15",CallBack);
	}

	private void refreshUI()
	{
		string strs = UIUtil.LabelChangeLine(ParentQualityCourse.GetInstance().detail,"|","\r\n");
		
		string strss =  UIUtil.LabelChangeLine(strs,"^","\r\n");
		
		detailLabel.text = strss.ToString();

		if (detailLabel.GetComponent<UILabel>().height > 484) {
			moreButton.gameObject.SetActive(true);
			distance = detailLabel.height - 484;
			detailLabel.overflowMethod = UILabel.Overflow.ClampContent;
			detailLabel.height = 484;
		} else {
			moreButton.gameObject.SetActive(false);
			distance =  484 - detailLabel.height;
			content.GetComponent<UITexture>().height -= (int)distance;
			contentTxture.transform.localPosition = new Vector3(0,contentTxture.transform.localPosition.y+distance+10,0);
		}

		headTitleLabel.text = UIUtil.LabelTextBold( ParentQualityCourse.GetInstance().title );
		if (ParentQualityCourse.GetInstance ().serviceName.Length >= 26) {
			parentTestLabel.text = UIUtil.LabelTextBold(ParentQualityCourse.GetInstance().serviceName.Substring(0,24) + "...");
		}else{
			parentTestLabel.text = UIUtil.LabelTextBold( ParentQualityCourse.GetInstance().serviceName );
		}
		SetAsyncImage (ParentQualityCourse.GetInstance().urlPic,headTexture);
		if (ParentQualityCourse.GetInstance ().urlType == "1") {
			listenButton.SetActive(false);
			movieButton.SetActive(true);
		}else{
			listenButton.SetActive(true);
			movieButton.SetActive(false);
		}

		if(ParentUser.getInstance().loginStatus == ParentUser.LoginType.Login)
		{
						if (ParentQualityCourse.GetInstance ().status == "1") {
							buttonButton.SetActive (true);
								buttonButton.transform.GetChild (0).GetComponent<UILabel> ().text = "查看订阅方案";
								Vector4 temp =mainPanel.GetComponent<UIPanel>().baseClipRegion;
								mainPanel.GetComponent<UIPanel>().baseClipRegion = new Vector4(temp.x,8,temp.z,1214);
								mainPanel.GetComponent<UIScrollView>().ResetPosition();
						} else if (ParentQualityCourse.GetInstance ().status == "0") {
							buttonButton.SetActive(false);
						} else if(ParentQualityCourse.GetInstance().status == "2"){
							buttonButton.SetActive(true);
						buttonButton.transform.GetChild (0).GetComponent<UILabel> ().text = "查看测评结果";
						Vector4 temp =mainPanel.GetComponent<UIPanel>().baseClipRegion;
						mainPanel.GetComponent<UIPanel>().baseClipRegion = new Vector4(temp.x,8,temp.z,1214);
						mainPanel.GetComponent<UIScrollView>().ResetPosition();
						}else if(ParentQualityCourse.GetInstance().status == "3"){
								buttonButton.SetActive(false);
						}
		}

	}

	private void RefreshUIReturn(string eveStr,string eveStr1)
	{
		refreshUI ();
	}

	/// <summary>
	/// 头部按钮
	/// </summary>
	public void HeadButtonOpenUrl()
	{
		#if UNITY_ANDROID
		UmengAnalysis.instance.BannerDown (""+(UIParentBanner.list_currentIndex+1));
		#elif UNITY_IOS
		UmengAnalysis.instance.BannerDown (""+(UIParentBanner.list_currentIndex+1));
		#endif
		OpenUrl (ParentQualityCourse.GetInstance().url);
	}

	private void OpenUrl(string urlStr)
	{
		if (ParentQualityCourse.GetInstance ().urlType == "1") {
			CommonUtil.gotoWebView(urlStr);
		}else if(ParentQualityCourse.GetInstance ().urlType =="2") {
			openUrlInSmallWindow(urlStr);
			listenButton.SetActive(false);
			buttomTexture.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// 加载图片
	/// </summary>
	/// <param name="url">URL.</param>
	public void loadImageUrl(string url) 
	{
		SetAsyncImage(url,transform.GetChild(0).GetComponent<UITexture>());
	}

	private void SetAsyncImage(string url,UITexture texture)
	{
		if(!System.IO.File.Exists(headPath + url.GetHashCode()))
		{
			StartCoroutine(DownloadImage(url,texture));
		}
		else
		{
			StartCoroutine(LoadLocalImage(url,texture));
		}
	}
	
	/// <summary>
	/// 从网络下载图片
	/// </summary>
	/// <returns>The image.</returns>
	/// <param name="url">URL.</param>
	/// <param name="texture">Texture.</param>
	private IEnumerator DownloadImage(string url, UITexture texture)
	{
		WWW www = new WWW(url);
		yield return www;
		
		Texture2D image = www.texture;
		image.filterMode = FilterMode.Point;
		
		byte[] pngData = image.EncodeToPNG();
		
		int count = 3;	//如果取数据不正常，则尝试加载3次
		
		while(count > 0)
		{
			if(pngData.Length < 1024)
			{
				www = new WWW(url);
				
				yield return www;
				
				image = www.texture;
				pngData = image.EncodeToPNG();
				
				count --;
			}
			else
			{
				break;
			}
		}
		
		if(pngData.Length < 1024)
		{
			texture_Bg.gameObject.SetActive(true);	//加载失败显示默认图片
		}
		else
		{
			System.IO.File.WriteAllBytes(headPath + url.GetHashCode(),pngData);
			
			texture.mainTexture = image;
			texture_Bg.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// 获取本地图片
	/// </summary>
	/// <returns>The local image.</returns>
	/// <param name="url">URL.</param>
	/// <param name="texture">Texture.</param>
	private IEnumerator LoadLocalImage(string url,UITexture texture)
	{
        string filePath = "file:///" + headPath + url.GetHashCode();

		print(url);
		WWW www = new WWW(filePath);
		yield return www;
		
		Texture2D image = www.texture;
		
		image.filterMode = FilterMode.Point;
		
		texture.mainTexture = image;
		
		byte[] pngData = image.EncodeToPNG();
		
		int count = 3;	//如果取数据不正常，则尝试加载3次
		
		while(count > 0)
		{
			if(pngData.Length < 1024)
			{
                www = new WWW(url);
				
				yield return www;
				
				image = www.texture;
				pngData = image.EncodeToPNG();
				
				count --;
			}
			else
			{
				break;
			}
		}
		
		if(pngData.Length < 1024)
		{
			texture_Bg.gameObject.SetActive(true);	//加载失败显示默认图片
		}
		else
		{
			texture.mainTexture = www.texture;
			texture_Bg.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 请家长 测评按钮
	/// </summary>
	/// <param name="strEvent">String event.</param>
	/// <param name="args">Arguments.</param>
	public void CourseTestButton(string strEvent,string args)
	{
		ParentTestManager.getInstance ().testEnter = 1;
		if(ParentUser.getInstance().loginStatus == ParentUser.LoginType.Login)
		{
			Debug.Log(ParentTestManager.getInstance().currentTestId);
            if (ParentTestManager.getInstance().currentTestId == "-1")
            {
                NetTest.todayTest();
            }
            else if (ParentQualityCourse.GetInstance().status == "1")
            {
                UIParentComfirm.instance.ShowComfirm("您已经订阅相应的解决方案，无需在测评",
                    GotoAllPlan,
                    GotoFirstPage,
                    "查看订阅",
                    "学习其他");
            }
            else if(ParentQualityCourse.GetInstance().status == "2")
			{
				ParentTestManager.getInstance().currentTestId = ParentQualityCourse.GetInstance().evaluateId;
				ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TestIntro);
				if(ParentQualityCourse.GetInstance().firstDoQuestionSort!=null&&ParentQualityCourse.GetInstance().firstDoQuestionSort.Length>0)
				ParentTestManager.getInstance().currentTest.firstDoQuestionSort = ParentQualityCourse.GetInstance().firstDoQuestionSort;
				else return;
			}
			else if(ParentQualityCourse.GetInstance().status == "3")
			{
				UIParentComfirm.instance.ShowTipsBtn("您已做过该测评且方案正在学习中，请学完再进行测评哦~",null,"好的",-1);
			}
			else
			{
				ParentTestManager.getInstance().currentTestId =ParentQualityCourse.GetInstance().evaluateId;
				ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TestIntro);
				if(ParentQualityCourse.GetInstance().firstDoQuestionSort!=null&&ParentQualityCourse.GetInstance().firstDoQuestionSort.Length>0)
				ParentTestManager.getInstance().currentTest.firstDoQuestionSort = ParentQualityCourse.GetInstance().firstDoQuestionSort;
				else return;
			}
		}
		else
		{
			UIParentComfirm.instance.ShowComfirm("为保证精确性，测评需要登录。\r\n是否登录？",null,LoginAndGoTest,"放弃测评","去登录");
		}
	}

	private void LoginAndGoTest()
	{
		ParentScenesManager.getInstance().setKeyScene(Application.loadedLevelName);
		ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Login);
	}

	private void CallBack(string strEvent,string args)
	{
		ParentTestManager.getInstance().currentTestId =ParentQualityCourse.GetInstance().evaluateId;
		ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TestIntro);
	}

	/// <summary>
	/// 更多按钮
	/// </summary>
	public void MoreButton()
	{
		content.GetComponent<UITexture>().height += (int)distance;
		returnButton.transform.localPosition = new Vector3(-10,-10-distance,0);
		moreButton.gameObject.SetActive(false);
		returnButton.gameObject.SetActive(true);
		contentTxture.transform.localPosition = new Vector3(0,-149 - distance,0);
		detailLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
	}

	/// <summary>
	/// 收起按钮
	/// </summary>
	public void ReturnMoreContent()
	{
		content.GetComponent<UITexture>().height -= (int)distance;
		contentTxture.transform.localPosition = new Vector3(0,contentTxture.transform.localPosition.y+distance+10,0);

		returnButton.transform.localPosition = new Vector3(-12,returnButton.transform.localPosition.y + distance,0);
		scrollViewPanel.SetRect(2,normalY + distance, 920, normalW-distance);
		moreButton.gameObject.SetActive(true);
		returnButton.gameObject.SetActive(false);
		detailLabel.GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ClampContent;
		detailLabel.height = 484;
	}

	/// <summary>
	/// 关闭新用户指引
	/// </summary>
	public void ClosePointButton()
	{
		newUserPoint.SetActive (false);
		mainPanel.GetComponent<UIScrollView> ().enabled = true;
		ParentApp.getInstance ().isFisrtUse1 = 1;
	}

	/// <summary>
	/// 听听孩子的声音 按钮
	/// </summary>
	/// <param name="go">Go.</param>
	public void ListentButton(GameObject go)
	{
		go.SetActive (false);
		buttomTexture.gameObject.SetActive (true);
		openUrlInSmallWindow (ParentQualityCourse.GetInstance ().url);
	}

	/// <summary>
	/// 底部按钮
	/// </summary>
	/// <param name="go">Go.</param>
	public void ButtomButton(GameObject go)
	{
		if(ParentUser.getInstance().loginStatus == ParentUser.LoginType.Login)
		{
			if (ParentQualityCourse.GetInstance().status == "1") {
				GotoAllPlan();
			}else if(ParentQualityCourse.GetInstance().status == "2")
			{
				ParentTestManager.getInstance().currentTestId = ParentQualityCourse.GetInstance().evaluateId;
				ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TestResult);
				ParentTestManager.getInstance ().testEnter = 1;
			}
		}

	}

	public void GotoResultPage(string ss,string ee)
	{
		ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TestResult);
	}

	private void GotoAllPlan()
	{
		for (int i = 0; i < ParentCourseManage.GetInstance().allPlans.Length(); i++) {
			plan = ParentCourseManage.GetInstance().allPlans.getValueByIndex(i);
			if(plan.courseId == ParentQualityCourse.GetInstance().id&&plan.status == "0")
			{
					ParentCourseManage.GetInstance ().currentPlanUuid = plan.uuid;
			}
		}
		ParentCourseManage.GetInstance ().planEnter = 1;
		ParentScenesManager.getInstance ().gotoScene (ParentScenesManager.Scene_Plan);
	}

	private void GotoFirstPage()
	{
		ParentScenesManager.getInstance ().gotoScene (ParentScenesManager.Scene_FirstPage);
	}

	
	/// <summary>
	/// 打开一个ipad大小的窗口
	/// </summary>
	/// <param name="urlStr">URL string.</param>
	private void openUrlInSmallWindow (string urlStr) {
		
		print (urlStr);
		GameObject _tempGo;
		
		_tempGo = (GameObject)GameObject.Instantiate(webViewPrefab, transform.position, transform.rotation);
		
		webView = _tempGo.GetComponent<UniWebView>();
		
		webView.url = urlStr;
		
		webView.backButtonEnable = true;
		
		float screenHeight = UniWebViewHelper.screenHeight;
		
		int topDis = 0;
		int leftDis = 0;
		
		int bottomDis = 0;
		int rightDis = 0;
		
	
		topDis = Screen.height/4 + Screen.height/202 - Screen.height/18;
		leftDis = (int)(Screen.width/7.2);
		
		bottomDis = Screen.height*3/4 -  Screen.height/202;
		rightDis = (int)(Screen.width/7.2);
		
		print(topDis + " " + leftDis + " " + bottomDis + " " + rightDis);
	
		webView.insets = new UniWebViewEdgeInsets(topDis, leftDis,bottomDis, rightDis);
		
		webView.Load();
		
		webView.Show(false,UniWebViewTransitionEdge.None , 0.4f, null);
        webView.OnWebViewShouldClose += onWebViewShouldClose;
	}

    bool onWebViewShouldClose(UniWebView webView)
    {
        buttomTexture.gameObject.SetActive(false);
        listenButton.gameObject.SetActive(true);
        return true;
    }

	void OnApplicationPause(bool isPause) {
		if(isPause) {
			if(webView != null)
			{
				webView.Hide(false,UniWebViewTransitionEdge.None , 0.4f, null);
			}
			
			Debug.Log("游戏暂停 一切停止");
		}else{
			if(webView != null)
			{
				webView.Show(false,UniWebViewTransitionEdge.None , 0.4f, null);
			}
			Debug.Log("游戏开始  万物生机");
		}
		
	}

}
