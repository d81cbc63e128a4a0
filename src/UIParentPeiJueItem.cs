/*
 * Lays out one dialogue bubble with a profile sprite and text, an image or both, and loads the
 * image from a disk cache or the network. SetContent clears the shared static size state, then
 * runs SetImage before SetWord. SetImage marks an image-bearing bubble through bgWidth, and
 * SetWord reads that value to choose image with text, image only or text only. The image layouts
 * set imageType before SetImageFromURL starts a coroutine that either downloads and caches the PNG
 * under a hash of the url or reads the cached file back. If the downloads keep failing, the
 * placeholder matching imageType is shown.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using LitJson;
using System.Collections.Generic;

public class UIParentPeiJueItem : MonoBehaviour
{
    public UILabel lb_TalkContent;
    public UITexture texture_Bg;
    public UISprite spr_SanJiao;
    public  UITexture texture_ImageWithWord;
    public UITexture texture_ImageWithoutWord;
    public UITexture texture_ImageWithWordNormal;
    public UITexture texture_ImageWithOutWordNormal;
    /// <summary>
    /// Tells which placeholder replaces an image that fails to download.
    /// </summary>
    enum talkImageType : int { 
        onlyImage,
        imageAndWord
    }
    talkImageType imageType;    
    float lbWidth ;
    /// <summary>
    /// Fixed bubble sizes: 322 by 235 for image only, 462 wide for image with text.
    /// </summary>
    static float widthWhitImage = 322;
    static float heightWithImage = 235;
    static float widthWithImageAndWord = 462;
    /// <summary>
    /// Static and so shared by all bubbles; SetContent zeroes it before each layout, and SetImage
    /// sets it to 462 when there is an image.
    /// </summary>
    static float bgWidth;
    static float bgHeight;
    private Vector2 vecImageSize;
    private float bgChange;
    public UISprite spr_Profile;
    private string expression;
    private string filePath;
	// Use this for initialization
	void Start () {
        lbWidth = lb_TalkContent.localSize.x;
        bgChange = 0;
	}
    /// <summary>
    /// 设置对话的内容包括文字 视频 图片
    /// </summary>
    /// <param name="talkContent"></param>
    /// <param name="imageUrl"></param>
    /// <param name="expression"></param>
    /// <param name="videoURL"></param>
    public void SetContent(string talkContent =null , string imageUrl= null, string expression = null, string videoURL = null)
    {
        this.expression = expression;
        spr_Profile.spriteName = expression;
        vecImageSize = texture_ImageWithWord.localSize;
        bgWidth = 0;
        bgHeight = 0;
        SetImage(talkContent,imageUrl,videoURL);
        SetWord(talkContent, imageUrl, videoURL);
    }

    /// <summary>
    /// 设置文字
    /// </summary>
    /// <param name="talkContent"></param>
    /// <param name="imageURL"></param>
    /// <param name="videoURL"></param>
    private void SetWord(string talkContent,string imageURL,string videoURL)
    {
        // Read again here, so the width is current even if SetContent runs before Start.
        lbWidth = lb_TalkContent.localSize.x;
        if (bgWidth == widthWithImageAndWord)
        {
            //当bgWidh为图文的时候
            if (!string.IsNullOrEmpty(talkContent))
            {
                //说话内容不为空
                texture_ImageWithWord.gameObject.SetActive(true);
                imageType = talkImageType.imageAndWord;
                SetImageFromURL(imageURL, texture_ImageWithWord, "/TalkImageCache/");

                texture_ImageWithoutWord.gameObject.SetActive(false);
                lb_TalkContent.gameObject.SetActive(true);
                // Width is set while the label is clamped; ResizeHeight then lets the 400-wide
                // label grow downward to fit its wrapped text.
                lb_TalkContent.overflowMethod = UILabel.Overflow.ClampContent;
                lb_TalkContent.text = talkContent;
                lb_TalkContent.width = 400;
                lb_TalkContent.overflowMethod = UILabel.Overflow.ResizeHeight;

                // Height beyond one line: with fontSize 28 and spacingY 4, a three-line label 96
                // high gives y = 96 - 32 = 64, so the image moves down 64 and the background grows
                // by 64 plus the image height.
                float y = lb_TalkContent.localSize.y - 1 * (lb_TalkContent.fontSize + lb_TalkContent.spacingY);
                if (y > 0)
                {
                    Vector3 vec = texture_ImageWithWord.transform.localPosition;
                    texture_ImageWithWord.transform.localPosition = new Vector3(vec.x, vec.y - y, vec.z);
                }
                texture_Bg.width = (int)widthWithImageAndWord;
                texture_Bg.height += (int)(y + vecImageSize.y);
                // The collider is 2000 wide and 45 taller than the background, centred half a
                // width right and half a height down using integer halves, so a width of 321 gives
                // 160.
                texture_Bg.GetComponent<BoxCollider>().size = new Vector2(2000, texture_Bg.localSize.y + 45);
                texture_Bg.GetComponent<BoxCollider>().center = new Vector2(texture_Bg.width / 2, texture_Bg.height / -2);
            }
            else
            {
                //说话内容为空
                texture_Bg.width = (int)widthWhitImage;
                // No text: the bubble takes the fixed image-only size and the label is hidden.
                texture_Bg.height = (int)heightWithImage;
                texture_Bg.GetComponent<BoxCollider>().size = new Vector2(2000, texture_Bg.localSize.y + 45);
                texture_Bg.GetComponent<BoxCollider>().center = new Vector2(texture_Bg.width / 2, texture_Bg.height / -2);
                texture_ImageWithoutWord.gameObject.SetActive(true);
                imageType = talkImageType.onlyImage;
                SetImageFromURL(imageURL, texture_ImageWithoutWord, "/TalkImageCache/");
                texture_ImageWithWord.gameObject.SetActive(false);
                lb_TalkContent.gameObject.SetActive(false);
            }
        }
        else
        {
            // Text-only layout, reached because bgWidth is still 0 when SetImage found no url.
            lb_TalkContent.text = talkContent;
            float y = lb_TalkContent.localSize.y - 1 * (lb_TalkContent.fontSize + lb_TalkContent.spacingY);
            float x;
            if (y > 0)
            {
                Vector3 vec = texture_ImageWithWord.transform.localPosition;
                texture_ImageWithWord.transform.localPosition = new Vector3(vec.x, vec.y - y, vec.z);
                x = 0;
            }
            else
            {
                // A single line shrinks the label to its text, and the background loses the same
                // width: a 400-wide label whose text needs 150 gives x = 250. Text with more lines
                // keeps the width (x = 0) and adds y to the height instead.
                lb_TalkContent.overflowMethod = UILabel.Overflow.ResizeFreely;
                x = lbWidth - lb_TalkContent.localSize.x;
            }
            
            texture_Bg.width -= (int)x;
            texture_Bg.height += (int)y;
            texture_Bg.GetComponent<BoxCollider>().size = new Vector2(2000, texture_Bg.localSize.y + 45);
            texture_Bg.GetComponent<BoxCollider>().center = new Vector2(texture_Bg.width / 2, texture_Bg.height / -2);
        }
    }
    /// <summary>
    /// 设置图片
    /// </summary>
    /// <param name="talkContent"></param>
    /// <param name="imageURL"></param>
    /// <param name="videoURL"></param>
    private void SetImage(string talkContent,string imageURL,string videoURL)
    {
        if (string.IsNullOrEmpty(imageURL))
        {
            texture_ImageWithWord.gameObject.SetActive(false);
            texture_ImageWithoutWord.gameObject.SetActive(false);
        }
        else
        {
            bgWidth = widthWithImageAndWord;
            texture_Bg.width = (int)widthWithImageAndWord;
            texture_ImageWithWord.gameObject.SetActive(true);
            bgChange += texture_ImageWithWord.height;
        }
    }
    /// <summary>
    /// 设置视频
    /// </summary>
    private void SetVideo()
    {

    }
    public void SetImageFromURL(string url, UITexture texture, string path)
    {
        // Creates the cache folder under Application.persistentDataPath if needed; the coroutines
        // read filePath from this field later.
        filePath = Application.persistentDataPath + path;
        if (!Directory.Exists(filePath))
        {
            Directory.CreateDirectory(filePath);
        }
        SetAsyncImage(url, texture);
    }
    private void SetAsyncImage(string url, UITexture texture)
    {
        // The cache file name is filePath plus url.GetHashCode(), so the same url leads back to
        // the same file.
        if (!File.Exists(filePath + url.GetHashCode()))
        {
            StartCoroutine(DownloadImage(url, texture));

        }
        else
        {
            StartCoroutine(LoadLocalImage(url, texture));
        }
    }

    private IEnumerator DownloadImage(string url, UITexture texture)
    {

        WWW www = new WWW(url);
        yield return www;
        if (www.error != null)
        {
            // After a failed first request, the loop asks again up to three times. When it finds a
            // request with no error, it saves and shows that image and leaves the loop.
            int count = 3;

            while (count > 0)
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
            // With the retries used up, both image widgets are hidden and the placeholder for the
            // current imageType is shown.
            if (count <= 0)
            {
                texture_ImageWithoutWord.gameObject.SetActive(false);
                texture_ImageWithWord.gameObject.SetActive(false);
                if (imageType == talkImageType.onlyImage)
                {
                    texture_ImageWithOutWordNormal.gameObject.SetActive(true);
                    texture_ImageWithWordNormal.gameObject.SetActive(false);
                }
                else if(imageType==talkImageType.imageAndWord)
                {
                    texture_ImageWithOutWordNormal.gameObject.SetActive(false);
                    texture_ImageWithWordNormal.gameObject.SetActive(true);
                }
            }
            yield return null;
        }
        else
        {

            // First request succeeded: the texture is written to the cache as a PNG and then
            // shown.
            Texture2D image = www.texture;
            byte[] pngData = image.EncodeToPNG();
            File.WriteAllBytes(filePath + url.GetHashCode(), pngData);
            texture.mainTexture = image;
        }
    }

    private IEnumerator LoadLocalImage(string url, UITexture texture)
    {
        filePath = "file:///" + filePath + url.GetHashCode();
        WWW www = new WWW(filePath);
        yield return www;
        texture.mainTexture = www.texture;
    }
}
