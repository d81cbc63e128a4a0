/*
 * Intro page for a test. Start sets the header, shows the name and description, loads the
 * background image from a cache or the web, and registers event "7". StartDown requests the
 * question list when the user is logged in, otherwise it offers the login scene. The "7" reply
 * initialises the test and opens the test scene. The description label is sized to its text, and
 * when it is taller than 950 the scroll view, button and content background are moved to fit.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class UIParentTestIntro : MonoBehaviour {

	public UILabel lblName;
    public UILabel lblDes;
	public UIButton btn_Go;
	
	public UITexture spr_Content;
	public UITexture texture_Bg;
    public UIScrollView scrollView;
	//download image file path 
	private string filePath;
	// Use this for initialization
	void Start () {
		UIParentHeader.getInstance().setHeader (2, null,
		                                        true, null, null);
		refreshUI();
		
		ParentEventManager.Instance.AddEvent ("7",new ParentEventManager.EventCallback(testListReturn));
		
		//记录页面停留情况
		LogRecord.pageDetailLog(ParentTestManager.getInstance().currentTest.id,ParentTestManager.getInstance().currentTest.name);
	}
	
	void OnDestroy()
	{
		Debug.Log("destroy");
		ParentEventManager.Instance.RemoveEvent("7",new ParentEventManager.EventCallback(testListReturn));
	}
	
	
	private void refreshUI(){
		lblName.text = UIUtil.LabelTextBold( ParentTestManager.getInstance().currentTest.name);
        SetLabelDes();
		//这里需要动态加载背景图片
		SetImageFromURL(ParentTestManager.getInstance().currentTest.bgUrl, texture_Bg, "/ImageCache/");
	}
	
	/* @Discrip 计算目前文本框文本刚好的适配框体*/
	private void SetLabelDes(){
        // ResizeHeight lets the label grow to fit the whole text before its height is checked.
        lblDes.text = UIUtil.LineFeedDeal( ParentTestManager.getInstance().currentTest.des);
        lblDes.overflowMethod = UILabel.Overflow.ResizeHeight;
		if(lblDes.localSize.y > 950){
			scrollView.enabled = true;
			//计算偏离
			float height =  lblDes.localSize.y - 950;
			Vector3 labelDesPos = lblDes.transform.localPosition;
			lblDes.transform.localPosition = new Vector3(labelDesPos.x,labelDesPos.y-height/2,labelDesPos.z);

			Vector3 btnGoPos = btn_Go.transform.localPosition;
			btn_Go.transform.localPosition = new Vector3(btnGoPos.x,btnGoPos.y-height,btnGoPos.z);

			spr_Content.height += (int)height;
			Vector3 spr_ContentPos = spr_Content.transform.localPosition;
			spr_Content.transform.localPosition = new Vector3(spr_ContentPos.x,spr_ContentPos.y-height/2,spr_ContentPos.z);
		}else{
			scrollView.enabled = false;
			// Short text is clamped into a fixed 950-high label, and scrolling stays off.
			lblDes.overflowMethod = UILabel.Overflow.ClampContent;
			lblDes.height = 950;
		}
    }
	
	/* @Discrip 开始按钮回调:登录后跳转（保持原登录流程），否则直接提示登录*/
	public void StartDown(){
		if (ParentUser.getInstance().loginStatus == ParentUser.LoginType.Login) {
			// The pending question list is cleared after the request is sent. The reply comes back
			// as event "7".
			NetTest.testList(ParentTestManager.getInstance().currentTest.id);
			ParentTestManager.getInstance().currentTest.currentNeedDoList.Clear();
		} else {
			// LoginAndGoTest is passed as a callback of the confirm dialog.
			UIParentComfirm.instance.ShowComfirm("为保证精确性，测评需要登录。\r\n是否登录？",null,LoginAndGoTest,"放弃测评","去登录");

		}
	}
	//跳转到登录页面.
	private void LoginAndGoTest(){
		// The current scene name is stored as the key scene before the login scene opens.
		ParentScenesManager.getInstance ().setKeyScene (Application.loadedLevelName);
		ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Login);
	}
	
	private void testListReturn(string strEvent,string args)
	{
		ParentTestManager.getInstance().initTest();
		ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Test);
	}
	
	public void SetImageFromURL(string url,UITexture texture,string path){
		// The cache folder is rebuilt from persistentDataPath and the given subfolder on every
		// call; for the background this is "/ImageCache/".
		filePath = Application.persistentDataPath + path;
		if (!Directory.Exists (filePath)) {
			Directory.CreateDirectory (filePath);
		}
		SetAsyncImage (url,texture);
	}
	private void SetAsyncImage(string url,UITexture texture){
		if (!File.Exists (filePath + url.GetHashCode ())) {
			StartCoroutine (DownloadImage (url, texture));
		}else{
			StartCoroutine(LoadLocalImage (url, texture));
		}
	}
	/// <summary>
	/// On success the image is saved as PNG under the URL's hash and shown. A failed first attempt
	/// leads to up to three retries.
	/// </summary>
	private IEnumerator DownloadImage(string url,UITexture texture){
		WWW www = new WWW (url);
		yield return www;


		//如果网络出现故障，再尝试3次加载图片。
		
		if(www.error != null){
			int count = 3;
			// A retry's result is checked at the start of the next pass. Once count reaches 0 the
			// loop ends and the background object is hidden.
			while(count > 0){
				if(www.error != null){
					
					www = new WWW(url);
					yield return www;
					count--;
				}else{
					Texture2D image = www.texture;
					byte[] pngData = image.EncodeToPNG();
					File.WriteAllBytes (filePath + url.GetHashCode(), pngData);
					texture.mainTexture = image;
					break;//跳出循环，加载成功后，保存到本地
				}
			}
			
			if(count<=0){//如果3次都不成功，则直接隐藏背景图显示。
				// texture_Bg itself is hidden, whichever texture was passed in.
				texture_Bg.gameObject.SetActive(false);
			}
			
			yield return null;
			
			
		}else{
			
			Texture2D image = www.texture;
			byte[] pngData = image.EncodeToPNG();
			File.WriteAllBytes (filePath + url.GetHashCode(), pngData);
			texture.mainTexture = image;
		}
	}
	
	private IEnumerator LoadLocalImage(string url,UITexture texture){
		// The filePath field is replaced with a file URL to the cached image.
		filePath = "file:///" + filePath + url.GetHashCode();
		
		WWW www = new WWW (filePath);
		yield return www;
		
		//判断长度，有些时候会出现问题，判断数据完整性吧。网络中断时下载的数据
		Texture2D image = www.texture;
		// A cached image that re-encodes to under 1024 bytes is treated as incomplete and fetched
		// again from the network URL, up to three times, without being saved.
		byte[] data = image.EncodeToPNG();
		int tryNum = 3;//尝试次数
		while(tryNum>0){
			if(data.Length<1024){
				www = new WWW(url);
				yield return www;
				image = www.texture;
				data = image.EncodeToPNG();
				tryNum--;
			}else{
				break;
			}
		}
		
		//如果重试3次，就隐藏背景图。默认白色背景。
		if(tryNum<=0){
			texture_Bg.gameObject.SetActive(false);
		}else{
			texture.mainTexture = www.texture;
		}
	}
}
