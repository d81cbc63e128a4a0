using UnityEngine;
using System.Collections;
using System.IO;

public class UIParentTalk_ImageItem : MonoBehaviour
{
    public UITexture texture_Image;
    public Texture2D tex;

    private string filePath;
    private static Vector2 image3Size = new Vector2(246, 176);
    private static Vector2 image2Size = new Vector2(352, 250);
    // Use this for initialization
    void Start()
    {

    }

    public void SetContent(int flag, string imageURL)
    {
        SetImageSize(flag);
        SetImageFromURL(imageURL, texture_Image, "/ImageCache/");
    }

    private void SetImageSize(int flag)
    {
        if (flag == 2)
        {
            texture_Image.width = (int)image2Size.x;
            texture_Image.height = (int)image2Size.y;
        }
        else if (flag == 3)
        {
            texture_Image.width = (int)image3Size.x;
            texture_Image.height = (int)image3Size.y;
        }
        else
        {

        }
    }

    public void SetImageFromURL(string url, UITexture texture, string path)
    {
        filePath = Application.persistentDataPath + path;
        // Creates the cache folder on first use.
        if (!Directory.Exists(filePath))
        {
            Directory.CreateDirectory(filePath);
        }
        SetAsyncImage(url, texture);
    }

    void SetAsyncImage(string url, UITexture texture)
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

    private IEnumerator DownloadImage(string url, UITexture texture)
    {
        WWW www = new WWW(url);
        yield return www;
        // On a download error the texture keeps what it had, and nothing is cached.
        if (www.error != null)
            yield break;

        Texture2D image = www.texture;
        byte[] pngData = image.EncodeToPNG();
        File.WriteAllBytes(filePath + url.GetHashCode(), pngData);
        texture.mainTexture = image;
    }

    private IEnumerator LoadLocalImage(string url, UITexture texture)
    {
        // Turns filePath into a file URL. SetImageFromURL rebuilds filePath before any later use.
        filePath = "file:///" + filePath + url.GetHashCode();

        WWW www = new WWW(filePath);
        yield return www;

        texture.mainTexture = www.texture;
    }
}
