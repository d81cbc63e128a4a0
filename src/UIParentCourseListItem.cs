using UnityEngine;
using System.Collections;

public class UIParentCourseListItem : MonoBehaviour {
    private int index;
    private CourseParent courseParentData;
    public UILabel titleCourse;
    public UISprite statusSprite;
    public UISprite soundSprite;
    public UISprite vedioSprite;
    private UIButton uiButton;
    public UITexture iteamTetxure;
    private float updateTime;
    private int flag;
    public static string id;

    public UIPanel thisGameObject;

    public UITexture texture_Bg;

	private string filePath = string.Empty;

	private int showIndex = 4;
	// Use this for initialization
	void Start () {
        
        uiButton = this.gameObject.GetComponent<UIButton>();
			UIEventListener.Get (this.gameObject).onClick =gotoDetaiScene;
        thisGameObject = this.GetComponentInParent<UIPanel>();
     
	}

    void Update()
    {
		updateTime = 0.05f*((showIndex+1)%5);
		if (updateTime <= 0) {
			updateTime = 0.2f;
			if(flag == 0)
			{
				if (this.transform.localPosition.y + this.transform.parent.localPosition.y + thisGameObject.transform.localPosition.y > -850)
				{
					if (this.transform.localPosition.y + this.transform.parent.localPosition.y + thisGameObject.transform.localPosition.y < 2000)
					{
						flag = 1;
						loadImageUrl(courseParentData.titlePic, iteamTetxure,"ImageCache");
					}
				}
				
			}
		}
    }

    private void RefreshUI()
    {
			if (courseParentData.type == "1")
			{
					if(UIParentFirstPageManage.type == "1")
					{
                    if (courseParentData.title.Length >= 20)
                    {
                        titleCourse.text = UIUtil.LabelTextBold(courseParentData.title.Substring(0, 20)) + "...";
                    }
                    else
                    {
                        titleCourse.text = UIUtil.LabelTextBold(courseParentData.title);
                    }
					}
                else
                {
                    if (courseParentData.title.Length >= 17)
                    {
                        titleCourse.text = courseParentData.title.Substring(0, 17) + "...";
                    }
                    else
                    {
                        titleCourse.text = courseParentData.title;
                    }
                }
			}else if(courseParentData.type == "3")
			{
				
				if(UIParentFirstPageManage.type == "3")
				{
					if (courseParentData.title.Length >= 20)
					{
						titleCourse.text = UIUtil.LabelTextBold(courseParentData.title.Substring(0, 20)) + "...";
					}
					else
					{
						titleCourse.text = UIUtil.LabelTextBold(courseParentData.title);
					}
				}
				else
				{
					if (courseParentData.title.Length >= 20)
					{
						titleCourse.text = courseParentData.title.Substring(0, 20) + "...";
					}
					else
					{
						titleCourse.text = courseParentData.title;
					}
				}
			}
			else
			{
				if(UIParentFirstPageManage.type == "2")
				{
					if (courseParentData.title.Length >= 20)
					{
						titleCourse.text = UIUtil.LabelTextBold(courseParentData.title.Substring(0, 20)) + "...";
					}
					else
					{
						titleCourse.text = UIUtil.LabelTextBold(courseParentData.title);
					}
				}
				else
				{
                    if (courseParentData.title.Length >= 16)
                    {
                        titleCourse.text = courseParentData.title.Substring(0, 16) + "...";
                    }
                    else
                    {
                        titleCourse.text = courseParentData.title;
                    }
				}
			}
        if (ParentUser.getInstance().loginStatus == ParentUser.LoginType.Login)
        {
            if (courseParentData.status.ToString ()== "1" || courseParentData.status.ToString () == "3")
            {
                statusSprite.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 设置Item内容
    /// </summary>
    /// <param name="_data"></param>
    public void setContent(CourseParent _data)
    {
        courseParentData = _data;
        RefreshUI();
    }

    /// <summary>
    /// 详情页
    /// </summary>
    public void gotoDetaiScene(GameObject go)
    {
        if (courseParentData.type == "1")
        {
            ParentCourseManage.GetInstance().currentCourseId = courseParentData.id;
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_CoursePage);
        }else if(courseParentData.type =="2")
		{
			#if UNITY_ANDROID
			UmengAnalysis.instance.BannerDown (""+(UIParentBanner.list_currentIndex+1));
			#elif UNITY_IOS
			UmengAnalysis.instance.BannerDown (""+(UIParentBanner.list_currentIndex+1));
			#endif
			OpenUrl(courseParentData.url);
		}else if(courseParentData.type == "3")
		{
			ParentCourseManage.GetInstance().currentGoodsCourseId = courseParentData.id;
			ParentScenesManager.getInstance().gotoScene("ParentHighQualityCourse");
		}
        LogRecord.courseDetailLog(courseParentData.id, courseParentData.title);
    }

	private void OpenUrl(string urlStr)
	{
        CommonUtil.gotoWebView(urlStr);
	}
	
	/// <summary>
	/// 加载图片
	/// </summary>
	/// <param name="url">URL.</param>
	public void loadImageUrl(string url,UITexture texture,string path) 
	{
		filePath = Application.persistentDataPath + "/"+path+"/";
		SetAsyncImage(url,texture);
	}
	
	private void SetAsyncImage(string url,UITexture texture)
	{
		if(!System.IO.File.Exists(filePath + url.GetHashCode()))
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

        while (count > 0)
        {
            if (pngData.Length < 1024)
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

        if (pngData.Length < 1024)
        {
            texture_Bg.gameObject.SetActive(true);	//加载失败显示默认图片
        }
        else
        {
            System.IO.File.WriteAllBytes(filePath + url.GetHashCode(), pngData);

            texture.mainTexture = image;
            texture_Bg.gameObject.SetActive(false);
        }
		
		flag = 1;
	}
	
	/// <summary>
	/// 获取本地图片
	/// </summary>
	/// <returns>The local image.</returns>
	/// <param name="url">URL.</param>
	/// <param name="texture">Texture.</param>
	private IEnumerator LoadLocalImage(string url,UITexture texture)
	{
		filePath = "file:///" + filePath + url.GetHashCode();
		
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
		
		flag = 1;
	}
}
