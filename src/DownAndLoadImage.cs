/*
 * Shows an image on a UITexture, downloading it once and caching the PNG bytes under the URL's
 * hash code in a folder below the persistent data path. GetInstance creates the single component
 * on a new GameObject on first use. SetImageFromURL stores the folder in filePath, and
 * SetAsyncImage chooses the local or network coroutine by whether the cached file exists. Both
 * coroutines treat an encoded PNG under 1024 bytes as a failed load and retry from the network.
 * When retries run out they hide Texture_Bg, not the texture passed in.
 */
using UnityEngine;
using System.IO;
using System.Collections;

public class DownAndLoadImage : MonoBehaviour
{
    private static DownAndLoadImage instance;
    private string filePath;
    public UITexture Texture_Bg;

    public DownAndLoadImage() { }
    public static DownAndLoadImage GetInstance()
    {
        if (instance == null)
        {
            instance = new GameObject("DownAndLoadImage").AddComponent<DownAndLoadImage>();
        }
        return instance;
    }

    /// <summary>
    /// 从网络上加载图片
    /// </summary>
    /// <param name="url"></param>
    /// <param name="texture"></param>
    public void SetImageFromURL(string url, UITexture texture,string path)
    {
        filePath = Application.persistentDataPath + path;
        SetAsyncImage(url, texture);
    }
    /// <summary>
    /// 异步加载本地或网络图片
    /// </summary>
    /// <param name="url"></param>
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
    /// <summary>
    /// 从网络上下载图片并显示
    /// </summary>
    /// <param name="url"></param>
    /// <param name="texture"></param>
    /// <returns></returns>
    private IEnumerator DownloadImage(string url, UITexture texture)
    {
        // The path is read before the first yield, as a later request on this instance replaces filePath.
        string path = filePath;
        WWW www = new WWW(url);
        yield return www;
        Texture2D image = www.texture;
        byte[] pngData = image.EncodeToPNG();
        // While the PNG is under 1024 bytes, up to three more downloads run. count drops after
        // each one, so it reaches zero once the third retry has run, and that takes the hide
        // branch.
        int count = 3;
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
            { break; }
        }
        if (count <= 0)
        {
            Texture_Bg.gameObject.SetActive(false);
        }
        else
        {
            // Only a PNG of at least 1024 bytes is written, so a small result is fetched again on
            // the next request for the same URL.
            System.IO.File.WriteAllBytes(path + url.GetHashCode(), pngData);
            texture.mainTexture = image;
        }
    }
    /// <summary>
    /// 加载本地图片并显示
    /// </summary>
    /// <param name="url"></param>
    /// <param name="texture"></param>
    /// <returns></returns>
    private IEnumerator LoadLocalImage(string url, UITexture texture)
    {
        // This overwrites the shared filePath field with the file URL; the next SetImageFromURL
        // call sets it again. Retries below fetch from the network url, not from this file.
        filePath = "file:///" + filePath + url.GetHashCode();
        WWW www = new WWW(filePath);
        yield return www;
        Texture2D image = www.texture;
        byte[] pngData = image.EncodeToPNG();
        int count = 3;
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
            { break; }
        }
        // On success the texture of the last request is shown; nothing is written to the cache
        // here.
        if (count <= 0)
        {
            Texture_Bg.gameObject.SetActive(false);
        }
        else
        { texture.mainTexture = www.texture; }
    }
}
