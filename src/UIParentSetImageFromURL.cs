using UnityEngine;
using System.Collections;

//从指定URL地址
public class UIParentSetImageFromURL : MonoBehaviour
{

	private string filePath;

	public void SetImageFromURL (string url,UITexture texture, string path)
	{
		filePath=Application.persistentDataPath + "/" + path+"/";
		System.IO.Directory.CreateDirectory (filePath);
		SetAsyncImage (url, texture);
	}

	private void SetAsyncImage (string url,UITexture texture)
	{
		// The cache key is url.GetHashCode(), so two URLs with equal hashes share one file.
		if (!System.IO.File.Exists (filePath+url.GetHashCode ()))
		{
			StartCoroutine (DownloadImage (url,texture));
		} 
		else
		{
			StartCoroutine (LoadLocalImage (url,texture));
		}
	}
	//从指定URL 下载资源
	IEnumerator DownloadImage (string url,UITexture texture)
	{
		WWW www = new WWW (url);
		yield return www;
		// A failed download is neither cached nor shown, so the next load downloads it again.
		if (www.error != null)
		{
			yield break;
		}
		Texture2D image = www.texture;
		// The image is stored as PNG whatever its source format.
		byte[] pngData = image.EncodeToPNG ();
		System.IO.File.WriteAllBytes (filePath + url.GetHashCode (), pngData);

		texture.mainTexture=image;
	}

	//加载本地资源
	IEnumerator LoadLocalImage (string url,UITexture texture)
	{
		filePath="file:///"+filePath+url.GetHashCode ();
		WWW www = new WWW (filePath);
		yield return www;

		texture.mainTexture=www.texture;
	}
}
