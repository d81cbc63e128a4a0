/*
 * Lays out one chat-bubble row: a profile sprite named by the expression string, a background
 * sized to fit text, an image or both, and an image taken from a disk cache or downloaded.
 * SetContent resets the static bgWidth, SetImage sets it to the wide value when an image URL is
 * given, and SetWord branches on it to size the label, background and click collider, so SetImage
 * must run first. Images then pass from SetImageFromURL, which creates the cache folder, to
 * SetAsyncImage, which starts the download or cache-loading coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIParentZhuJueTalkItem : MonoBehaviour {

    public UILabel lb_TalkContent;

    public UITexture texture_Bg;

    public UISprite spr_SanJiao;

    public UITexture texture_ImageWithWord;
    public UITexture texture_ImageWithoutWord;

    public UITexture texture_ImageWithWordNormal;
    public UITexture texture_ImageWithOutWordNormal;

    float lbWidth;

    /// <summary>
    /// SetWord compares bgWidth with this exact value to recognise a row that has an image.
    /// </summary>
    static float widthWithImageAndWord = 462;//hard code

    static float widthWhitImage = 322;//hard code

    static float bgWidth;

    static float heightWithImage = 235;

    static float bgHeight;


    Vector2 vecImageSize;
    public UISprite spr_Profile;

    string expression;
    private enum talkImageType
    {
        onlyImage,
        imageAndWord
    }

    /// <summary>
    /// Width to take off the background in a text-only row, set in that branch of SetWord.
    /// </summary>
    float bgChange;
    talkImageType imageType;

    void Start()
    {
        lbWidth = lb_TalkContent.localSize.x;
        bgChange = 0f;
    }
    /// <param name="expression">the flag of the people and the expression</param>
    public void SetContent(string talkContent = null, string imageUrl = null, string expression = null, string videoURL = null)
    {
        this.expression = expression;
        spr_Profile.spriteName = expression;
        vecImageSize = texture_ImageWithWord.localSize;
        // bgWidth and bgHeight are static and shared by every row, so they are cleared here to
        // keep a previous row's image state out of this one.
        bgWidth = 0;
        bgHeight = 0;
        SetImage(talkContent, imageUrl, videoURL);
        SetWord(talkContent, imageUrl, videoURL);

    }

    void SetWord(string talkContent, string imageURL, string videoURL)
    {
        lbWidth = lb_TalkContent.localSize.x;
        if (bgWidth == widthWithImageAndWord)
        {
            if (!string.IsNullOrEmpty(talkContent))
            {
                //文字与图片
                texture_ImageWithWord.gameObject.SetActive(true);
                imageType = talkImageType.imageAndWord;
                this.SetImageFromURL(imageURL, texture_ImageWithWord, "/TalkImageCache/");
                texture_ImageWithoutWord.gameObject.SetActive(false);

                lb_TalkContent.gameObject.SetActive(true);
                lb_TalkContent.overflowMethod = UILabel.Overflow.ClampContent;
                lb_TalkContent.text = talkContent;
                // Width is fixed at 400 under ClampContent, then ResizeHeight lets the label grow
                // to fit the wrapped text.
                lb_TalkContent.width = 400;
                lb_TalkContent.overflowMethod = UILabel.Overflow.ResizeHeight;
                // toAdd is the label height beyond one line. With fontSize 30 and spacingY 4 a
                // line is 34, so a label 102 high gives 68: the image moves down 68 and the
                // background grows by 68 plus the image height.
                var toAdd = lb_TalkContent.localSize.y - 1 * (lb_TalkContent.fontSize + lb_TalkContent.spacingY);
                if (toAdd > 0)
                {
                    var tmpPostion = texture_ImageWithWord.transform.localPosition;
                    texture_ImageWithWord.transform.localPosition = new Vector3(tmpPostion.x, tmpPostion.y - toAdd, tmpPostion.z);
                }

                texture_Bg.width = (int)widthWithImageAndWord;
                texture_Bg.height += (int)(toAdd + this.vecImageSize.y);
                // The collider is 2000 wide and 45 taller than the background; centring it at
                // minus half the width and height puts it left of and below the object's origin.
                texture_Bg.GetComponent<BoxCollider>().size = new Vector2(2000, texture_Bg.localSize.y + 45);
                texture_Bg.GetComponent<BoxCollider>().center = new Vector2(texture_Bg.width / -2, texture_Bg.height / -2);
            }
            else
            {
                //图片
                texture_Bg.width = (int)widthWhitImage;
                texture_Bg.height = (int)heightWithImage;
                texture_Bg.GetComponent<BoxCollider>().size = new Vector2(2000, texture_Bg.localSize.y + 45);
                texture_Bg.GetComponent<BoxCollider>().center = new Vector2(texture_Bg.width / -2, texture_Bg.height / -2);
                texture_ImageWithoutWord.gameObject.SetActive(true);
                imageType = talkImageType.onlyImage;
                this.SetImageFromURL(imageURL, texture_ImageWithoutWord, "/TalkImageCache/");
                texture_ImageWithWord.gameObject.SetActive(false);
                lb_TalkContent.gameObject.SetActive(false);
            }
        }
        else
        {
            // Text-only row: a single line switches the label to ResizeFreely so it shrinks to the
            // text, and the background narrows by the width lost, so 400 down to 250 narrows it by
            // 150; longer text keeps the width and adds toAdd to the height.
            lb_TalkContent.text = talkContent;
            var toAdd = lb_TalkContent.localSize.y - 1 * (lb_TalkContent.fontSize + lb_TalkContent.spacingY);
            if (toAdd > 0)
            {
                var tmpPostion = texture_ImageWithWord.transform.localPosition;
                texture_ImageWithWord.transform.localPosition = new Vector3(tmpPostion.x, tmpPostion.y - toAdd, tmpPostion.z);
                bgChange = 0f;
            }
            else
            {
                lb_TalkContent.overflowMethod = UILabel.Overflow.ResizeFreely;
                bgChange = lbWidth - lb_TalkContent.localSize.x;
            }
            texture_Bg.width -= (int)bgChange;
            texture_Bg.height += (int)toAdd;
            texture_Bg.GetComponent<BoxCollider>().size = new Vector2(2000, texture_Bg.localSize.y + 45);
            texture_Bg.GetComponent<BoxCollider>().center = new Vector2(texture_Bg.width / -2, texture_Bg.height / -2);

        }
    }


    void SetImage(string talkContent, string imageURL, string videoURL)
    {
        if (!string.IsNullOrEmpty(imageURL))
        {
            //有文字有图片
            bgWidth = widthWithImageAndWord;
            texture_Bg.width = (int)widthWithImageAndWord;
            texture_ImageWithWord.gameObject.SetActive(true);
            bgChange += texture_ImageWithWord.height;
        }
        else
        {
            texture_ImageWithWord.gameObject.SetActive(false);
            texture_ImageWithoutWord.gameObject.SetActive(false);
        }
    }


    void SetVideo()
    {


    }


    string filePath;
    public void SetImageFromURL(string url, UITexture texture, string path)
    {
        filePath = Application.persistentDataPath + path;

        if (!System.IO.Directory.Exists(filePath))
        {
            System.IO.Directory.CreateDirectory(filePath);
        }
        this.SetAsyncImage(url, texture);
    }

    private void SetAsyncImage(string url, UITexture texture)
    {
        // The cache file is named by the URL's string hash, so a URL already saved is read from
        // disk instead of downloaded.
        if (!System.IO.File.Exists(filePath + url.GetHashCode()))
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
        // After a failed request up to three more are made; a success caches and applies the
        // image, and once the counter reaches zero both image textures are hidden and the
        // placeholder matching imageType is shown.
        if (www.error != null)
        {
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
                    System.IO.File.WriteAllBytes(filePath + url.GetHashCode(), pngData);
                    texture.mainTexture = image;
                    break;
                }
            }
            if (count <= 0)
            {
                texture_ImageWithoutWord.gameObject.SetActive(false);
                texture_ImageWithWord.gameObject.SetActive(false);

                if (imageType == talkImageType.onlyImage)
                {
                    texture_ImageWithOutWordNormal.gameObject.SetActive(true);
                    texture_ImageWithWordNormal.gameObject.SetActive(false);
                }
                else if (imageType == talkImageType.imageAndWord)
                {
                    texture_ImageWithOutWordNormal.gameObject.SetActive(false);
                    texture_ImageWithWordNormal.gameObject.SetActive(true);
                }

            }
            yield return null;
        }
        else
        {
            // The PNG written here is what a later SetAsyncImage for the same URL finds and loads.
            Texture2D image = www.texture;
            byte[] pngData = image.EncodeToPNG();
            System.IO.File.WriteAllBytes(filePath + url.GetHashCode(), pngData);
            texture.mainTexture = image;
        }


    }

    IEnumerator LoadLocalImage(string url, UITexture texture)
    {
        // WWW reads the cache through a file URL; this rewrites the filePath field itself.
        filePath = "file:///" + filePath + url.GetHashCode();
        WWW www = new WWW(filePath);
        yield return www;
        texture.mainTexture = www.texture;

    }
}
