using UnityEngine;
using System.Collections;
using System.IO;

public class UIParentTalk_WordAndImageItem : MonoBehaviour
{
    public UILabel lb_Answer;
    public UITexture texture_Image;
    public UISprite spr_Select;

    public Texture2D tex;
    private string filePath;

    // Use this for initialization
    void Start()
    {

    }

    public void SetContent(string answer, string imageURL)
    {
        lb_Answer.text = answer;

        // Extra height beyond one line: a 90-high label with font 30 and spacing 10 gives 50, so
        // the picture moves down 50.
        float switchY = lb_Answer.localSize.y - (1 * (lb_Answer.fontSize + lb_Answer.spacingY));
        if (switchY > 0)
        {
            Vector3 vecImage = texture_Image.transform.localPosition;
            texture_Image.transform.localPosition = new Vector3(vecImage.x, vecImage.y - switchY, vecImage.z);
            UIParentTalkNew.itemImageAndWordY -= switchY;

        }
        SetImageFromURL(imageURL, texture_Image, "/ImageCache/");
    }

    public void SetImageFromURL(string url, UITexture texture, string path)
    {
        filePath = Application.persistentDataPath + path;
        if (!Directory.Exists(filePath))
            Directory.CreateDirectory(filePath);

        SetAsyncImage(url, texture);
    }

    void SetAsyncImage(string url, UITexture texture)
    {
        if (!File.Exists(filePath + url.GetHashCode()))
            StartCoroutine(DownloadImage(url, texture));
        else
            StartCoroutine(LoadLocalImage(url, texture));
    }

    IEnumerator DownloadImage(string url, UITexture texture)
    {
        WWW www = new WWW(url);
        yield return www;
        // On a download error the picture stays unchanged, and nothing is cached.
        if (www.error != null)
            yield break;

        Texture2D image = www.texture;
        byte[] pngData = image.EncodeToPNG();
        File.WriteAllBytes(filePath + url.GetHashCode(), pngData);
        texture.mainTexture = image;
    }

    IEnumerator LoadLocalImage(string url, UITexture texture)
    {
        // Turns filePath into a file URL. SetImageFromURL rebuilds filePath before any later use.
        filePath = "file:///" + filePath + url.GetHashCode();

        WWW www = new WWW(filePath);
        yield return www;

        texture.mainTexture = www.texture;
    }
}
