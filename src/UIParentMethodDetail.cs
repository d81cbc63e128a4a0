/*
 * Shows the current method's detail page: the title, an introduction that folds to four lines with
 * More and Pack up buttons, a background image and the method's games. If a plan was just
 * finished, Start jumps to the score scene instead. Otherwise it requests the game list, and the
 * reply (event "19") runs RefreshUI, which fills the page from ParentMethodManager's current
 * method. Events "100" and "106" lead to game result and game scenes. RefreshUI and the fold
 * buttons share itemY, so the scroll check follows the list's bottom as the introduction grows or
 * shrinks.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class UIParentMethodDetail : MonoBehaviour
{
    public UILabel lbTitle;//标题
    public UILabel lbIntroduce;//简介
    public UIButton btn_More;//“更多”按钮
    public UIButton btn_PackUp;//“收起”按钮
    public GameObject gameList;//游戏列表 
    public GameObject gameItem;//游戏item
    ParentMethod currentMethod;
    public UITexture texture_Bg;
    /// <summary>
    /// Running y of the next game item, also shifted by the fold buttons. It is compared with -1217
    /// to decide whether scrolling is needed.
    /// </summary>
    float itemY;
    public UIScrollView scrollView;
    float labelHeight=0;//文本框固定高度
    public UITexture texture_Intro;
    /// <summary>
    /// Cache folder path set by SetImageFromURL. LoadLocalImage overwrites it with a file URL, so
    /// it must be set again before each load.
    /// </summary>
    string filePath;
	// Use this for initialization
	void Start ()
	{
        // The flag is cleared before leaving, so the next Start shows the detail page unless
        // something sets the flag again.
        if (ParentCourseManage.GetInstance().currentPlanIsFinish)
        {
            ParentCourseManage.GetInstance().currentPlanIsFinish = false;
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_PlanScore);
            return;
        }
        GameObject.Find("Texture_mengban").gameObject.SetActive(true);
        itemY = gameItem.transform.localPosition.y;
        UIParentHeader.getInstance().setHeader(2, null, true, null, null);


        // Height of four text lines. Example: font size 24 with spacing 6 gives (24 + 6) × 4 =
        // 120.
        labelHeight = (lbIntroduce.fontSize + lbIntroduce.spacingY) * 4;
        currentMethod = ParentMethodManager.getInstance().CurrentMethod;

        // RefreshUI is not called here. The page is filled only when event "19" is raised.
        NetTest.GetGameList();

        ParentEventManager.Instance.AddEvent("19", GameListReturn);
        ParentEventManager.Instance.AddEvent("100", gameResultReturn);
        ParentEventManager.Instance.AddEvent("106", game4ListReturn);
	}
    /// <summary>
    /// 游戏列表返回
    /// </summary>
    private void GameListReturn(string strEvent, string args)
    {
        RefreshUI();
    }
    void OnDestroy()
    {
        ParentEventManager.Instance.RemoveEvent("19", GameListReturn);
        ParentEventManager.Instance.RemoveEvent("100", gameResultReturn);
        ParentEventManager.Instance.RemoveEvent("106", game4ListReturn);

    }

    /// <summary>
    /// 刷新页面
    /// </summary>
    void RefreshUI()
    {
        lbTitle.text = UIUtil.LabelTextBold(ParentMethodManager.getInstance().CurrentMethod.title);
        // The formatted detail is written back into the method, so every RefreshUI call processes
        // the already formatted text again.
        ParentMethodManager.getInstance().CurrentMethod.detail = UIUtil.LineFeedDeal(ParentMethodManager.getInstance().CurrentMethod.detail);
        lbIntroduce.text = ParentMethodManager.getInstance().CurrentMethod.detail;

        // If the full text fits in four lines, both fold buttons are hidden. Otherwise the label
        // is clamped to labelHeight and only More is shown.
        if (lbIntroduce.localSize.y <= labelHeight)
        {
            btn_More.gameObject.SetActive(false);
            btn_PackUp.gameObject.SetActive(false);
        }
        else
        {
            lbIntroduce.overflowMethod = UILabel.Overflow.ClampContent;
            lbIntroduce.height = (int)labelHeight;
            btn_PackUp.gameObject.SetActive(false);
            btn_More.gameObject.SetActive(true);
        }

        SetImageFromURL(ParentMethodManager.getInstance().CurrentMethod.pic, texture_Bg, "/ImageCache/");//方法背景图
        // Game items from an earlier refresh are destroyed immediately, so GetComponentsInChildren
        // will not find them again before the new items are added.
        UIParentGameItem[] items=gameList.GetComponentsInChildren<UIParentGameItem>();
        foreach (UIParentGameItem item in items)
        {
            DestroyImmediate(item.gameObject);
        }
        for (int i = 0; i < currentMethod.learnAndUse.Length(); i++)
        {
            UIParentGameItem itemObj = NGUITools.AddChild(gameList, gameItem).GetComponent<UIParentGameItem>();
            ParentGameInfo l = currentMethod.learnAndUse.getValueByIndex(i);
            itemObj.gameObject.SetActive(true);
            itemObj.setContent(l);
            Vector3 objPosition = itemObj.transform.localPosition;
            // A NotExist game is first raised by 84 and then takes the usual 433 step, so it sits
            // closer to the item above. Example: with itemY at -100, the item is placed at -16 and
            // itemY ends at -449.
            if(l.status==ParentMethod.GameStatusType.NotExist)
            {
                itemY = itemY + 84;
            }
            itemObj.transform.localPosition = new Vector3(12, itemY, objPosition.z);
            itemY -= (431+2);

            // Scrolling is re-evaluated after each item, and the check after the last item is the
            // one that stands.
            if (itemY < -1217)
                scrollView.enabled = true;
            else
                scrollView.enabled = false;
        }
    }

    /// <summary>
    /// Unfolds the introduction. The label resizes to its full height, and h is the part above
    /// labelHeight. The label's centre moves down h/2 so its top stays put. The game list and itemY
    /// move down h. The intro background grows by h, its centre moves down h/2, and its collider is
    /// resized to match. Example: a full height of 200 with labelHeight 120 gives h = 80.
    /// </summary>
    public void BtnMoreDown()
    {
        lbIntroduce.overflowMethod = UILabel.Overflow.ResizeHeight;
        float h = lbIntroduce.localSize.y - labelHeight;
        lbIntroduce.transform.localPosition = new Vector3(lbIntroduce.transform.localPosition.x, lbIntroduce.transform.localPosition.y - h / 2,
            lbIntroduce.transform.localPosition.z);
        gameList.transform.localPosition = new Vector3(gameList.transform.localPosition.x, gameList.transform.localPosition.y - h,
            gameList.transform.localPosition.z);
        btn_More.gameObject.SetActive(false);
        btn_PackUp.gameObject.SetActive(true);

        itemY -= h;
        texture_Intro.transform.localPosition = new Vector3(texture_Intro.transform.localPosition.x,
            texture_Intro.transform.localPosition.y - h / 2, texture_Intro.transform.localPosition.z);

        texture_Intro.height += (int)h;
        texture_Intro.GetComponent<BoxCollider>().size = texture_Intro.localSize;
        if (itemY < -1217)
            scrollView.enabled = true;
        else
            scrollView.enabled = false;
    }

    /// <summary>
    /// Reverses BtnMoreDown, undoing each shift by the same h.
    /// </summary>
    public void BtnPackUpDown()
    {
        lbIntroduce.overflowMethod = UILabel.Overflow.ClampContent;
        // h is read while the label still has its unfolded height; after the height is reset
        // below, this would give zero.
        float h = lbIntroduce.height - labelHeight;
        lbIntroduce.transform.localPosition = new Vector3(lbIntroduce.transform.localPosition.x, lbIntroduce.transform.localPosition.y + h / 2,
            lbIntroduce.transform.localPosition.z);
        lbIntroduce.height = (int)labelHeight;

        gameList.transform.localPosition = new Vector3(gameList.transform.localPosition.x, gameList.transform.localPosition.y + h,
            gameList.transform.localPosition.z);
        btn_PackUp.gameObject.SetActive(false);
        btn_More.gameObject.SetActive(true);

        itemY += h;
        texture_Intro.transform.localPosition = new Vector3(texture_Intro.transform.localPosition.x,
           texture_Intro.transform.localPosition.y + h / 2, texture_Intro.transform.localPosition.z);
        texture_Intro.height -= (int)h;
        texture_Intro.GetComponent<BoxCollider>().size = texture_Intro.localSize;

        if (itemY < -1217)
            scrollView.enabled = true;
        else
            scrollView.enabled = false;
    }

    /// <summary>
    /// Creates the cache folder under persistentDataPath if needed, then loads the image from the
    /// cache or from the network.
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
        // Cached images are stored under the url's hash code, with no extension, in the folder set
        // by SetImageFromURL.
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
            // The first request failed, so up to three more are made. On the first success the
            // image is saved as PNG to the cache and shown. If all three fail, the page background
            // texture_Bg is hidden.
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
                texture_Bg.gameObject.SetActive(false);
            }

            yield return null;
        }
        else if (www.error == null)
        {
            // The first request succeeded: save to the cache and show the image, as in the retry
            // loop.
            Texture2D image = www.texture;
            byte[] pngData = image.EncodeToPNG();
            File.WriteAllBytes(filePath + url.GetHashCode(), pngData);
            texture.mainTexture = image;
        }
    }

    IEnumerator LoadLocalImage(string url, UITexture texture)
    {
        // Turns the cached file path into a file URL so WWW can read it. This also replaces the
        // folder path stored in the field.
        filePath = "file:///" + filePath + url.GetHashCode();
        WWW www = new WWW(filePath);
        yield return www;
        Texture2D image = www.texture;
        byte[] pngData = image.EncodeToPNG();

        int count = 3;
        while (count > 0)
        {
            // A re-encoded image under 1024 bytes counts as unusable. The image is then fetched
            // from the network url, up to three times, and the refetched copy is not written back
            // to the cache.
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
        // If the image is still under 1024 bytes, the background is hidden. Otherwise the last
        // loaded texture is shown.
        if (pngData.Length < 1024)
        {
            texture_Bg.gameObject.SetActive(false);
        }
        else
            texture.mainTexture = www.texture;
    }

    
    /// <summary>
    /// 玩游戏
    /// </summary>
    private void gameResultReturn(string strEvent, string args)
    {
        // args picks the result scene for games "1" to "5". Games 1 to 3 first set their result
        // page's PageMode to 2, and game 3 also sets the difficulty to 2. Any other value does
        // nothing.
        if (args == "1")
        {
            UIParentFmlxResult.PageMode = 2;
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameFmlxResult);
        }
        else if (args == "2")
        {
            UIParentWtpgsResult.PageMode = 2;
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameWtpgsResult);
        }
        else if (args == "3")
        {
            UIParentXnalResult.PageMode = 2;
            ParentGameXnalManager.getInstance().difficulty = 2;
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameXnalResult);
        }
        else if (args == "4")
        {
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameTxyResult);
        }
        else if (args == "5")
        {
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameRnlResult);
        }
    }
    /// <summary>
    /// 玩第4个游戏
    /// </summary>
    private void game4ListReturn(string strEvent, string args)
    {
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_GameTxy);
    }
}
