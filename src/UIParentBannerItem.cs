/*
 * Shows one banner picture and handles its swipe and tap input. The picture comes from a
 * hash-named cache file under ImageCache, or is downloaded and saved there on first sight. A drag
 * records a direction, and the press callback then steps UIParentBanner's shared index and pauses
 * or resumes auto scroll, while Update eases the shared panel toward that index. A tap logs the
 * banner position and, by item type, opens an in-app page parsed from the URL or a web view.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.IO;

public class UIParentBannerItem : MonoBehaviour
{
	//网页
	public GameObject webView;
	private ParentBannerItem itemData;

	private bool isTouch;
	private bool isRight;
	private bool isLeft;

	private string path = string.Empty;

	private UIParentBanner manager;

	void Start()
	{
		path = Application.persistentDataPath + "/ImageCache/";
		manager = this.gameObject.GetComponentInParent<UIParentBanner>();
		isTouch = false;
		// itemData must already be set; UIParentBanner.initItem assigns ItemData right after
		// creating the item, before Start runs.
		loadImageUrl(itemData.picUrl);
	}

	void OnDrag(Vector2 delta)
	{
		// Only the first drag event of a gesture decides direction; a movement within ±0.5 on x
		// records no direction but still locks it.
		if (!isTouch)
		{
			if (delta.x > 0.5)
			{
				isRight = true;
			}
			else if (delta.x < -0.5)
			{
				isLeft = true;
			}
			isTouch = true;
		}
	}

	void OnPress()
	{
		// With no drag recorded, the press pauses auto scroll; after a drag, the same callback
		// resumes it and applies the swipe.
		if (!isTouch)
		{
			manager.endAutoScroll();
		}
		else
		{
			manager.startAutoScroll();
		}
		// A left swipe shows the next banner, wrapping from the last to the first; a right swipe
		// shows the previous one, wrapping from the first to the last.
		if (isLeft)
		{
			if (UIParentBanner.list_currentIndex < UIParentBanner.list_count - 1)
			{
				UIParentBanner.list_currentIndex++;
			}
			else
			{
				UIParentBanner.list_currentIndex = 0;
				isRight = true;
			}
		}

		else if (isRight)
		{
			if (UIParentBanner.list_currentIndex > 0)
			{
				UIParentBanner.list_currentIndex--;
			}
			else
			{
				isLeft = true;
				UIParentBanner.list_currentIndex = UIParentBanner.list_count - 1;
			}
		}

		isTouch = false;
		isLeft = false;
		isRight = false;
	}

	public ParentBannerItem ItemData
	{
		set
		{
			itemData = value;
		}
	}

	void Update()
	{
		// Each call closes deltaTime × 5 of the gap to x = -index × 1080, e.g. index 2 targets
		// -2160; every item runs this on the same panel, so it is applied once per item each
		// frame.
		UIParentBanner.ListPanel.transform.localPosition = Vector3.Lerp(UIParentBanner.ListPanel.transform.localPosition,
															   new Vector3(-UIParentBanner.list_currentIndex * UIParentBanner.list_offset, 0, 0),
															   Time.deltaTime * 5f);
	}

	void OnClick()
	{
		//友盟统计，选择的部分
		UmengAnalysis.instance.BannerDown(string.Empty + (UIParentBanner.list_currentIndex + 1));

		if (itemData.type == "1")
		{
			// Expects a URL such as parentTestIntro?id=12, split into page name and key-value
			// pairs, so that here id 12 becomes ParentTestManager's currentTestId.
			string[] strs = itemData.url.Split('?');
			string pageName = strs[0];
			string parms = strs[1];
			string[] item = parms.Split('&');
			Dictionary<string, string> infoDic = new Dictionary<string, string>();
			foreach (string s in item)
			{
				string[] would = s.Split('=');
				infoDic.Add(would[0], would[1]);
			}

			if (pageName == "ParentCourseDerailPage")
			{
				ParentCourseManage.GetInstance().currentCourseId = infoDic["id"];
				ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_CoursePage);
			}
			else if (pageName == "parentTestIntro")
			{
				ParentTestManager.getInstance().currentTestId = infoDic["id"];
				ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TestIntro);
			}
			else if (pageName == "parentMethodDetail")
			{
				ParentMethodManager.getInstance().currentMethodID = infoDic["id"];
				ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_MethodDetail);
			}
		}
		else if (itemData.type == "4")
		{
			// Type 4 opens the URL through CommonUtil's web view; type 3 and any other type do
			// nothing.
			openUrl(itemData.url);
		}
		else if (itemData.type == "3")
		{
			return;
		}
	}

	void openUrl(string urlStr)
	{
		CommonUtil.gotoWebView(urlStr);
	}

	void openUrl_new(string urlStr)
	{
		GameObject openWebView = GameObject.Find("WebView");
		if (openWebView == null)
		{
			openWebView = new GameObject("WebView");
		}

		UniWebView webView = openWebView.AddComponent<UniWebView>();
		webView.OnLoadComplete += OnLoadComplete;
		webView.InsetsForScreenOreitation += InsetsForScreenOreitation;
		webView.toolBarShow = true;

		webView.url = urlStr;

		webView.Load();
		webView.Show();
	}

	void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
	{
		if (success)
		{
		}
		else
		{
			Debug.Log("Something wrong in webview loading: " + errorMessage);
		}
	}

	UniWebViewEdgeInsets InsetsForScreenOreitation(UniWebView webView, UniWebViewOrientation orientation)
	{
		// Here we slightly change the edgeInsets for different screen orientation.
		if (orientation == UniWebViewOrientation.Portrait)
		{
			return new UniWebViewEdgeInsets(100, 100, 100, 100);
		}
		else
		{
			return new UniWebViewEdgeInsets(5, 5, 5, 5);
		}
	}

	//显示网络图片
	public void loadImageUrl(string url)
	{
		SetAsyncImage(url, GetComponent<UITexture>());
	}

	private void SetAsyncImage(string url, UITexture texture)
	{
		if (!Directory.Exists(path))
		{
			Directory.CreateDirectory(path);
		}

		// The cache key is the URL's hash code, so the same URL always maps to the same file.
		if (!File.Exists(path + url.GetHashCode()))
		{
			StartCoroutine(DownloadImage(url, texture));
		}
		else
		{
			StartCoroutine(LoadLocalImage(url, texture));
		}
	}

	IEnumerator DownloadImage(string url, UITexture texture)
	{
		WWW www = new WWW(url);
		yield return www;
		// A failed download is neither cached nor shown, so the next visit downloads it again.
		if (www.error != null)
		{
			yield break;
		}
		Texture2D image = www.texture;
		image.filterMode = FilterMode.Point;
		//保存图片
		byte[] pngData = image.EncodeToPNG();
		// The image is saved as PNG before it is shown, so later visits take the local path.
		File.WriteAllBytes(path + url.GetHashCode(), pngData);
		texture.mainTexture = image;
	}

	IEnumerator LoadLocalImage(string url, UITexture texture)
	{
		string filePath = "file:///" + path + url.GetHashCode();
		WWW www = new WWW(filePath);
		yield return www;
		Texture2D image = www.texture;
		image.filterMode = FilterMode.Point;
		texture.mainTexture = image;
	}
}
