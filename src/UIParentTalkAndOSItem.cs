/*
 * Lays out one talk item from a Talk.ParentTalkItemSpeak: a speech bubble, optionally with an
 * image, and a thought bubble. It can also load a remote image into a texture through an on-disk
 * cache. SetContent decides what shows. When both speech and thought exist, one appears at once
 * and the other is scheduled with Invoke after a delay based on text length. Otherwise only the
 * part that is present appears. SetTalkContent resets the static bgWidth and runs SetImage before
 * SetWord, because SetWord reads bgWidth to learn whether an image was found. For images,
 * SetImageFromURL must set filePath before SetAsyncImage picks between downloading and reading the
 * cached file.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Collections.Generic;

public class UIParentTalkAndOSItem : MonoBehaviour
{

    public GameObject zhuJueTalk;
    public GameObject zhuJueOS;

    private int showFlag = 1;

    Talk.ParentTalkItemSpeak itemSpeak;

    float itemY_Talk;
    float itemY_OS;

    /// <summary>
    /// 是否需要交换内容
    /// </summary>
    bool needChange = false;

    /// <summary>
    /// 等待时间
    /// </summary>
    float waitTime;

    /// <summary>
    /// Delay grows 0.15 s per character, scaled by mul, with a floor of 1 s. For example, 20
    /// characters at mul 0.5 give 1.5 s, while 10 characters give 0.75 s, which is raised to 1. The
    /// content must be non-null.
    /// </summary>
    private void SetWaitTime(string content,float mul =1)
    {
        waitTime = content.Length * 0.15f*mul;
        if (waitTime < 1)
        {
            waitTime = 1;
        }
    }


    #region 对话框
    public UILabel lb_TalkContent;
    public UITexture texture_Bg_Talk;
    public UISprite spr_SanJiao;
    public UITexture texture_ImageWithWord;
    public UITexture texture_ImageWithoutWord;
    public UISprite spr_Profile;

    /// <summary>
    /// Original label width, used in SetWord to work out how much narrower the bubble gets when a
    /// single line of text is shorter than the label.
    /// </summary>
    float lbWidth;

    /// <summary>
    /// Static, so every instance shares these. SetTalkContent zeroes them, and SetImage then sets
    /// bgWidth to widthWithImageAndWord when an image URL exists.
    /// </summary>
    static float bgWidth;
    static float bgHeight;

    Vector2 vecImageSize;

    /// <summary>
    /// Fixed bubble sizes: width with image and text, width for an image alone, and height for an
    /// image alone.
    /// </summary>
    static float widthWithImageAndWord = 462;
    static float widthWhitImage = 322;
    static float heightWithImage = 235;

    #endregion

    #region 心理活动
    public UILabel lb_OS;
    public UISprite spr_PaoPao;
    public UITexture texture_Bg_OS;

    string expression;

    /// <summary>
    /// 泡泡方向
    /// </summary>
    static string[] pappaoNames = new string[] { "泡泡-右向", "泡泡-右横向", "泡泡-左向", "泡泡-左横向" };
    #endregion

    /// <summary>
    /// Accumulates image heights in SetImage. SetOSContent declares its own local of the same name,
    /// so it does not touch this field.
    /// </summary>
    float bgChange = 0;

    int index = 0;


    /// <summary>
    /// Cache directory set by SetImageFromURL. Cache file names are this string followed directly
    /// by the URL hash, with no separator added, so a trailing slash in the path argument decides
    /// whether files land inside the created directory.
    /// </summary>
    string filePath;


    // Use this for initialization
    void Start()
    {
        index = 0;
        // Captures the label's designed width before any text changes it.
        lbWidth = lb_TalkContent.localSize.x;
        bgChange = 0;

    }


    /// <param name="showFlag">1 从上往下说话 2从下往上</param>
    public void SetContent(Talk.ParentTalkItemSpeak itemSpeak, int showFlag)
    {
        this.itemSpeak = itemSpeak;
        this.showFlag = showFlag;
        // Exactly one of four cases runs, based on which of talkContent and thinkContent are
        // non-null.
        if (itemSpeak.talkContent != null && itemSpeak.thinkContent != null)
        {
            //心理活动显示类型为1 先播放心理活动(即思考类状态)
            if (!string.IsNullOrEmpty(itemSpeak.thinkContent.asideShowType) && itemSpeak.thinkContent.asideShowType == "1")
            {
                // The thought shows first and the speech follows after a half-rate delay. For
                // example, a 30-character thought waits 30 × 0.15 × 0.5 = 2.25 s. When
                // SetTalkContent later runs, it hides the thought bubble again.
                SetWaitTime(itemSpeak.thinkContent.asideContent,0.5f);

                SetOSContent();
                Invoke("SetTalkContent", waitTime);
            }//否则 先播放对话
            else
            {
                // Speech shows first. SetOSContent runs after the delay and re-activates both
                // objects, so the speech and thought stay visible together.
                SetWaitTime(itemSpeak.talkContent.content,0.5f);
                SetTalkContent();
                Invoke("SetOSContent", waitTime);
            }
        }//没有思考类状态
        else if (itemSpeak.talkContent != null && itemSpeak.thinkContent == null)
        {
            SetTalkContent();
        }//没有对话类状态
        else if (itemSpeak.talkContent == null && itemSpeak.thinkContent != null)
        {
            SetOSContent();
        }//都没有 异常
        else
        {
            // Neither speech nor thought exists, so the item cannot be shown.
            throw new Exception("对话内容不能为空");
        }
    }

    public void SetOSContent()
    {
        // Index 0 selects the first bubble sprite when there is spoken text beside the thought,
        // and index 1 selects the second when there is none. Only these two entries are reached
        // here.
        if (itemSpeak.talkContent != null && !string.IsNullOrEmpty(itemSpeak.talkContent.content))
        {
            index = 0;
        }
        else
        {
            index = 1;
        }
        zhuJueTalk.SetActive(true);
        zhuJueOS.SetActive(true);


        if (index < 4)
        {
            spr_PaoPao.spriteName = pappaoNames[index];
        }
        lb_OS.text = itemSpeak.thinkContent.asideContent;


        // This is the label height beyond one line of text. For example, a 72-unit label with
        // fontSize 20 and spacingY 4 gives 72 − 24 = 48 extra. The amount is added to the current
        // height, so every call grows the background again.
        float bgChange = lb_OS.localSize.y - 1 * (lb_OS.spacingY + lb_OS.fontSize);
        if (bgChange > 0)
        {
            texture_Bg_OS.height += (int)bgChange;
        }
    }

    public void SetTalkContent()
    {
        zhuJueTalk.SetActive(true);
        zhuJueOS.SetActive(false);


        // The portrait sprite name is built as role, underscore, then expression.
        expression = itemSpeak.role + "_" + itemSpeak.talkContent.expression;
        spr_Profile.spriteName = expression;

        // Records the image size before layout, so SetWord can add the image height to the bubble.
        vecImageSize = texture_ImageWithWord.localSize;


        bgWidth = 0;
        bgHeight = 0;
        // SetImage must run first, because SetWord branches on the bgWidth value it sets.
        SetImage(itemSpeak.talkContent.content, itemSpeak.talkContent.picUrl, itemSpeak.talkContent.soundUrl);
        SetWord(itemSpeak.talkContent.content, itemSpeak.talkContent.picUrl, itemSpeak.talkContent.soundUrl);
    }

    /// <param name="talkContent"></param>
    /// <param name="imageURL"></param>
    /// <param name="videoURL"></param>
    private void SetWord(string talkContent, string imageURL, string videoURL)
    {
        lbWidth = lb_TalkContent.localSize.x;

        // bgWidth equals the image width only when SetImage saw a non-empty image URL.
        if (bgWidth == widthWithImageAndWord)
        {
            if (!string.IsNullOrEmpty(talkContent))
            {

                texture_ImageWithWord.gameObject.SetActive(true);
                texture_ImageWithoutWord.gameObject.SetActive(false);
                lb_TalkContent.gameObject.SetActive(true);

                // Text is set while clamped and the width is fixed to 400. Switching to
                // ResizeHeight then makes the label grow downward only.
                lb_TalkContent.overflowMethod = UILabel.Overflow.ClampContent;
                lb_TalkContent.text = talkContent;
                lb_TalkContent.width = 400;
                lb_TalkContent.overflowMethod = UILabel.Overflow.ResizeHeight;

                // Extra height beyond one line. The image is pushed down by this amount so it sits
                // below the wrapped text.
                float changeHeight = lb_TalkContent.localSize.y - 1 * (lb_TalkContent.fontSize + lb_TalkContent.spacingY);
                if (changeHeight > 0)
                {
                    Vector3 vec = texture_ImageWithWord.transform.localPosition;
                    texture_ImageWithWord.transform.localPosition = new Vector3(vec.x, vec.y - changeHeight, vec.z);
                }
                texture_Bg_Talk.width = (int)(widthWithImageAndWord);
                // The bubble grows by the extra text height plus the image height measured
                // earlier.
                texture_Bg_Talk.height += (int)(changeHeight + vecImageSize.y);


            }//只图片没文字
            else
            {
                // Image-only case: a fixed-size bubble with the text label hidden.
                texture_Bg_Talk.width = (int)(widthWhitImage);
                texture_Bg_Talk.height = (int)heightWithImage;
                texture_ImageWithoutWord.gameObject.SetActive(true);
                texture_ImageWithWord.gameObject.SetActive(false);
                lb_TalkContent.gameObject.SetActive(false);
            }
        }//对话框没加入图片的情况
        else
        {
            lb_TalkContent.text = talkContent;
            float bgHeight;
            // No-image case. If the text wraps, the extra height moves the image offset and the
            // width stays as it is.
            float lbShengYu = lb_TalkContent.localSize.y - 1 * (lb_TalkContent.fontSize + lb_TalkContent.spacingY);
            if (lbShengYu > 0)
            {
                Vector3 vec = texture_ImageWithWord.transform.localPosition;
                texture_ImageWithWord.transform.localPosition = new Vector3(vec.x, vec.y - lbShengYu, vec.z);
                bgHeight = 0;
            }
            else
            {
                // A single line lets the label shrink to fit its text. The local bgHeight actually
                // holds the width reduction: for a label designed 400 wide whose text measures
                // 150, the bubble becomes 250 narrower.
                lb_TalkContent.overflowMethod = UILabel.Overflow.ResizeFreely;

                bgHeight = lbWidth - lb_TalkContent.localSize.x;
            }
            texture_Bg_Talk.width -= (int)bgHeight;
            // This is added even when zero or negative, so a single line can leave the height
            // unchanged or reduce it.
            texture_Bg_Talk.height += (int)lbShengYu;
        }
    }

    private void SetImage(string talkContent, string imageURL, string videoURL)
    {

        // Without a URL both image textures are hidden and bgWidth stays 0, which sends SetWord to
        // its text-only branch.
        if (string.IsNullOrEmpty(imageURL))
        {
            //没有图
            texture_ImageWithWord.gameObject.SetActive(false);
            texture_ImageWithoutWord.gameObject.SetActive(false);
        }
        else
        {
            bgWidth = widthWithImageAndWord;
            texture_Bg_Talk.width = (int)widthWithImageAndWord;

            texture_ImageWithWord.gameObject.SetActive(true);
            bgChange += texture_ImageWithWord.height;
        }
    }

    private void SetVideo()
{

}

    public void SetImageFromURL(string url,UITexture texture,string  path) {
        

        // persistentDataPath and path are joined with no separator, so path must carry its own
        // leading slash.
        filePath=Application.persistentDataPath+ path;
        if(!Directory.Exists(filePath))
        {
            Directory.CreateDirectory(filePath);
        }
       
        SetAsyncImage(url, texture);
}

private void SetAsyncImage(string url,UITexture texture)
{
    //检查文件 无则下载 有则直接获取
    if (!File.Exists(filePath + url.GetHashCode()))
    {
        StartCoroutine(DownloadImage(url, texture));
    }
    else
    {
        StartCoroutine(LoadLocalImage(url, texture));
    }
}

IEnumerator DownloadImage(string url,UITexture texture)
{
    WWW www=new WWW(url);
    yield return www;
    // On a download error nothing is cached and the texture keeps its current image.
    if (www.error != null)
        yield break;

    Texture2D image= www.texture;

    // The image is re-encoded as PNG, so the cache holds PNG data whatever format was downloaded.
    byte[] pngData = image.EncodeToPNG();
    File.WriteAllBytes(filePath + url.GetHashCode(), pngData);

    texture.mainTexture = image;
}

IEnumerator LoadLocalImage(string url,UITexture texture)
{
    // The cached file is read back through WWW using a file URL. No error check is made before the
    // texture is assigned.
    string localUrl = "file:///" + filePath + url.GetHashCode();
    WWW www=new WWW(localUrl);

    yield return www;
    texture.mainTexture = www.texture;

}
}
