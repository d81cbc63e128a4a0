/*
 * One row of the method list. It shows the method's title and subtitle, cut to fit, and loads its
 * background image only once the row comes near the visible area. Update polls the row's position
 * against its parent panel, spacing checks by row index, and starts a cache-or-download image
 * load. Clicking the row stores the chosen method in ParentMethodManager and routes by method type
 * to a detail, dialogue, test or login scene. It also saves the list's scroll offset for the list
 * page to restore.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class UIParentMethodItem : MonoBehaviour
{
    public UITexture itemBg;//item背景图
    public UILabel lbName;//标题
    public UILabel lbDes ; //简介
    ParentMethod methodData;
    /// <summary>
    /// flag becomes 1 when a load starts, so the image is fetched at most once per row.
    /// </summary>
    int flag = 0;//0不显示，1显示
    /// <summary>
    /// Countdown to the next visibility check.
    /// </summary>
    float updateTime = 0f;
    UIPanel parent;//滚动条
    int methodIndex;

    string filePath;
	// Use this for initialization
	void Start ()
	{
        // The nearest UIPanel up the hierarchy. Its y plus this row's y gives the row's position
        // in the list.
        parent = GetComponentInParent<UIPanel>();
	}


    void OnDestroy()
    {
    }

	
	// Update is called once per frame
    void Update()
    {
        // Rows with no data, or not set to show, never check visibility or load an image.
        if (methodData == null||methodData.showStatus!="true")
            return;
        updateTime -= Time.deltaTime;
        if (updateTime <= 0f)
        {
            // The delay depends on the index. Index 0 waits 0.05 s, index 3 waits 0.2 s, and index
            // 4 gives 0, so that row checks every frame. This spreads the checks across rows.
            updateTime = 0.05f * ((methodIndex + 1) % 5);
            if (flag == 0)
            {
                // The load starts once the row's combined y is strictly between -1035 and 1060.
                if (transform.localPosition.y + parent.transform.localPosition.y > -1035 &&
                    transform.localPosition.y + parent.transform.localPosition.y < 1060)
                {
                    flag = 1;
                    SetImageFromURL(methodData.bgPic, itemBg, "/ImageCache/");
                }
            }
        }

    }
    /// <summary>
    /// The list page calls this right after creating the row. index is the row's position in the
    /// manager's full list.
    /// </summary>
    public void setContent(ParentMethod method, int index)
    {
        methodIndex = index;
       methodData = method;

       SetMethodInfo(method.id);
    }

    private void SetMethodInfo(string id)
    {
        // A title over 17 characters is cut to 16 plus an ellipsis, so a 17-character title is
        // still shown whole.
        if (methodData.title.Length > 17)
        {
            lbName.text = UIUtil.LabelTextBold(methodData.title.Substring(0, 16) + "…");
        }
        else
        {
            lbName.text = UIUtil.LabelTextBold(methodData.title);
        }
        
        // Subtitles follow the same rule with 23 and 22.
        if (methodData.subTitle.Length > 23)
        {
            lbDes.text = methodData.subTitle.Substring(0, 22) + "…";
        }
        else
        {
            lbDes.text = methodData.subTitle;
        }
       
    }


    //进入方法详情
    public void GotoMethodDetail()
    {
        UmengAnalysis.instance.GameDayEnter(methodData.id);

        // The chosen id is stored before routing, whatever the type.
        ParentMethodManager.getInstance().methodEnter = 0;
        ParentMethodManager.getInstance().currentMethodID = methodData.id;
        LogRecord.methodDetailLog(methodData.id, methodData.title);
        // Type "2" calls the manager's finish check and sets both plan flags, but changes no scene
        // here.
        if (methodData.type == "2")
        {
            ParentMethodManager.getInstance().CurrentMethodIsFinish();

            UIParentFirstPageManage.isDoPlan = true;

            UIparentMoreCoursePage.isHaveDoPlan = true;
        }
        else if (methodData.type == "1")
        {
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_MethodDetail);
        }
        else if (methodData.type == "3")//对话
        {
            // For dialogues the current scene is saved as the key scene first. With more than one
            // talk id and isShowDialogue not "0", the talk list opens. In every other case a
            // logged-out user gets a login prompt instead of the intro page.
            ParentScenesManager.getInstance().setKeyScene(Application.loadedLevelName);
            if (methodData.talkIds.Length > 1)
            {
                if(methodData.isShowDialogue == "0")
                {
                    if (ParentUser.getInstance().loginStatus != ParentUser.LoginType.Login)
                    {
                        UIParentComfirm.instance.ShowComfirm("获得更专业的内容服务需先登录，\r\n是否登录？", null, GoLogin, "暂不登录",
                            "立即登录");

                    }
                    else
                    {
                        UIParentTalkIntro.fromType = 1;
                        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TalkIntroPage);
                    }
                }
                else
                {
                    ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TalkListNew);
                }
                
            }
            else
            {
                
                if (ParentUser.getInstance().loginStatus != ParentUser.LoginType.Login)
                {
                    UIParentComfirm.instance.ShowComfirm("获得更专业的内容服务需先登录，\r\n是否登录？", null, GoLogin, "暂不登录",
                        "立即登录");
                }
                else
                {
                    UIParentTalkIntro.fromType = 1;
                    ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TalkIntroPage);
                }
            }
            
        }
        else if (methodData.type == "4")//测试
        {
            ParentScenesManager.getInstance().setKeyScene(Application.loadedLevelName);
            ParentTestManager.getInstance().currentTestId = methodData.testId;
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TestIntro);
        }
        // This runs for every type, even when no scene change follows. It stores the panel y +
        // 548, which the list page subtracts again. Example: a panel at y = -248 gives 300.
        ParentMethodManager.getInstance().methodPositionChange = GameObject.Find("Panel_MethodList").GetComponent<UIPanel>().transform.localPosition.y + 548;
    }

    //到登录页面
   
    private void GoLogin()
    {
        ParentScenesManager.getInstance().setKeyScene(Application.loadedLevelName);
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_Login);  
    }

    /// <summary>
    /// Same cache-or-download loading as the detail page, except that failure hides itemBg and both
    /// coroutines end by setting flag to 1.
    /// </summary>
    public void SetImageFromURL(string url, UITexture texture, string path)
    {
        filePath = Application.persistentDataPath + path;
        if (!Directory.Exists(filePath))
        {
            Directory.CreateDirectory(filePath);
        }
        SetAsyncImage(url, texture);
    }


    //异步加载图片
    private void SetAsyncImage(string url, UITexture texture)
    {
        if (!File.Exists(filePath + url.GetHashCode()))
        {
            StartCoroutine(DownloadImage(url, texture));

        }
        else
        {
            StartCoroutine(LoadLocalImage(url, texture));
        }
    }
    //下载图片
    private IEnumerator DownloadImage(string url, UITexture texture)
    {
        WWW www = new WWW(url);
        yield return www;
        if (www.error != null)
        {
            // After a failed first request, up to three retries are made. The first success is
            // cached as PNG and shown, and if all retries fail the row's background is hidden.
            int count = 3;

            while (count > 0 || www.error == null)
            {
                if (www.error != null)
                {
                    www = new WWW(url);
                    yield return www;
                    count--;
                }
                else
                {
                    Texture2D image = www.texture;
                    byte[] pngData = image.EncodeToPNG();
                    File.WriteAllBytes(filePath + url.GetHashCode(), pngData);
                    texture.mainTexture = image;
                    break;
                }
            }
            if (www.error != null)
            {
                itemBg.gameObject.SetActive(false);
            }

            yield return null;
        }
        else if (www.error == null)
        {
            Texture2D image = www.texture;
            byte[] pngData = image.EncodeToPNG();
            File.WriteAllBytes(filePath + url.GetHashCode(), pngData);
            texture.mainTexture = image;
        }
        flag = 1;
    }

    IEnumerator LoadLocalImage(string url, UITexture texture)
    {
        // Turns the cached path into a file URL, replacing the folder path stored in the field.
        filePath = "file:///" + filePath + url.GetHashCode();
        WWW www = new WWW(filePath);
        yield return www;
        Texture2D image = www.texture;
        byte[] pngData = image.EncodeToPNG();

        int count = 3;
        while (count > 0)
        {
            // Under 1024 bytes the image counts as unusable and is fetched again from the network,
            // up to three times, without updating the cache.
            if (pngData.Length < 1024)////判断本地图片是否可用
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
            itemBg.gameObject.SetActive(false);
        }
        else
            texture.mainTexture = www.texture;

        flag = 1;
    }
}
