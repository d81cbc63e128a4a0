/*
 * Shows one test row and loads its background image lazily. setContent stores the data and index
 * and fills the labels. Update then checks, on a staggered timer, whether the row lies in the
 * visible band, and starts one image load. Images are cached under the persistent data path, named
 * by the URL's hash code: a cached file is read back, otherwise the image is downloaded and
 * written as PNG. Clicking the row stores the test id and opens the intro scene.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;

using UnityEngine;

public class UIParentTestListItem:MonoBehaviour
{
	private ParentTestItem testData;
	public UILabel lblName;
	public UILabel lblDes;
	public UISprite sprIcon;
	public UITexture texture_Bg;
	private string filePath;
	private int flag;
	private float updateTime;
	private UIPanel parent;
	private int testIndex;
	public UIButton checkResultButton;


	void Start ()
	{
		UIEventListener.Get(this.gameObject).onClick = gotoTest;
		parent = GetComponentInParent<UIPanel>();
	}

	void Update ()
	{
		if(testData != null)//如果执行太频繁 点击时候会出现死亡状况
		{
			updateTime -= Time.deltaTime;
			if(updateTime <= 0)
			{
				// The delay depends on the row index so rows spread their checks. Index 0 waits
				// 0.05s, index 5 waits 0.3s, index 6 waits 0, and index 7 wraps back to 0.05s.
				updateTime = (0.05f) * ((testIndex + 1) % 7);

				// flag becomes 1 when a load starts, so each row loads its image only once.
				if(testData.imageUrl != null && flag == 0)
				{
					// The row's y plus the panel's y gives its offset in the panel's parent; a
					// load starts only when that lies strictly between -959 and 977.
					if(transform.localPosition.y + parent.transform.localPosition.y > -959)//顶部
					{
						if(transform.localPosition.y + parent.transform.localPosition.y < 960 + 17)//底部
						{
							flag = 1;
							SetImageFromURL(testData.imageUrl, texture_Bg, "/ImageCache/");
						}
					}
				}
			}
		}
	}

	// update题目信息
	private void refreshUI ()
	{
		// Names longer than 28 characters are cut to 27 plus an ellipsis.
		lblName.text = testData.name.Length > 28 ? UIUtil.LabelTextBold(testData.name.Substring(0, 27) + "…"):UIUtil.LabelTextBold(testData.name);
		string testDes = testData.des.Trim();
		// isTest "0" shows a description cut to 18 characters plus an ellipsis when over 19. Any
		// other value hides the description and shows the result button.
		if(testData.isTest == "0")
		{
			lblDes.gameObject.SetActive(true);
			lblDes.text = testDes.Length > 19 ? UIUtil.LabelTextBold(testDes.Substring(0, 18) + "…"):UIUtil.LabelTextBold(testDes);
			checkResultButton.gameObject.SetActive(false);
		}
		else
		{
			lblDes.gameObject.SetActive(false);
			checkResultButton.gameObject.SetActive(true);
		}
		sprIcon.spriteName = testData.testType == "1001" ? "妈妈头像":"男孩头像";
	}

	public void setContent (int _index, ParentTestItem _data)
	{
		testIndex = _index;
		testData = _data;
		refreshUI();
	}


	public void gotoTest (GameObject go)//遍历判断当前点击的ID是哪个 跳转
	{
		//此处记录ID 只为取每一项的TESTID  跳转到每一个answer中  不会记录currentTest 任何数据均不会修改
		ParentTestManager.getInstance().currentTestId = testData.id;
		ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TestIntro);
		// The list panel's y is saved so the list screen can restore its scroll position through
		// testListPositionChange.
		ParentTestManager.getInstance().testListPositionChange = GameObject.Find("Panel_TestList").transform.localPosition.y;
		if(ParentTestManager.getInstance().currentTest.currentNeedDoList.Length() > 0)
		{
			ParentTestManager.getInstance().currentTest.currentNeedDoList.Clear();
		}
	}


	public void SetImageFromURL (string url, UITexture texture, string path)
	{
		filePath = Application.persistentDataPath + path;
		if(!Directory.Exists(filePath))
		{
			Directory.CreateDirectory(filePath);
		}
		if(url != null)
		{
			SetAsyncImage(url, texture);
		}
	}
	
	private void SetAsyncImage (string url, UITexture texture)
	{
		// The cache file name is the URL's hash code appended to the cache folder path.
		if(!File.Exists(filePath + url.GetHashCode()))
		{
			StartCoroutine(DownloadImage(url, texture));
		}
		else
		{
			StartCoroutine(LoadLocalImage(url, texture));
		}
	}
	
	private IEnumerator DownloadImage (string url, UITexture texture)
	{
		WWW www = new WWW(url);
		
		//Download Img to Local
		yield return www;
		Texture2D image;
		if(www.error != null)
		{
			// Each pass re-requests while the last result has an error and decrements count. A
			// success found at the top of a pass is saved and shown. Once count reaches 0, the
			// background object is hidden.
			int count = 3;
			while(count > 0)
			{
				if(www.error != null)
				{
					www = new WWW(url);
					yield return www;
					count--;
				}
				else
				{
					image = www.texture;
					byte[] pngData = image.EncodeToPNG();
					File.WriteAllBytes(filePath + url.GetHashCode(), pngData);
					texture.mainTexture = image;
					break;
				}
			}
			if(count <= 0)
			{
				texture_Bg.gameObject.SetActive(false);
			}
			yield return null;
		}
		else
		{
			image = www.texture;
			byte[] pngData = image.EncodeToPNG();
			File.WriteAllBytes(filePath + url.GetHashCode(), pngData);
			texture.mainTexture = image;
		}
		flag = 1;
	}
	
	private IEnumerator LoadLocalImage (string url, UITexture texture)
	{
		filePath = "file:///" + filePath + url.GetHashCode();
		
		WWW www = new WWW(filePath);
		
		yield return www;
		
		Texture2D image = www.texture;
		byte[] pngData = image.EncodeToPNG();
		
		int count = 3;
		while(count > 0)
		{
			// An image that re-encodes to under 1024 bytes counts as unusable, and the remote URL
			// is fetched again, up to three times. After three, the background is hidden;
			// otherwise the last texture is shown.
			if(pngData.Length < 1024)
			{
				
				www = new WWW(url);
				
				yield return www;
				
				image = www.texture;
				pngData = image.EncodeToPNG();
				count--;
			}
			else
			{
				break;
			}
		}
		
		
		if(count <= 0)
		{
			texture_Bg.gameObject.SetActive(false);
		}
		else
		{
			texture.mainTexture = www.texture;
		}
		
		flag = 1;
	}

	public void CheckResultButton ()
	{
		//此处记录ID 只为取每一项的TESTID  跳转到每一个answer中  不会记录currentTest 任何数据均不会修改
		ParentTestManager.getInstance().currentTestId = testData.id;
		ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TestResult);
	}

	/// <summary>
	/// Has the event-handler signature and ignores both arguments.
	/// </summary>
	public void GotoResultPage (string ss, string ee)
	{
		ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TestResult);
	}
}
