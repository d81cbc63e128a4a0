/*
 * Turns talk text and tree text into string arrays held by the Talk managers and the tree-data
 * fields, then sends event "301". The text comes from Resources, from a URL, or from a cached
 * file. Talk text is cut into sections at a CRLF, "######", CRLF line and read as intro, talk
 * list, results and resources. Each section's first line is a header left out of the stored
 * arrays; for results it becomes the title columns. Downloads save the raw text under path plus
 * the URL's hash code, and the local loaders rebuild that name to read it back. Tree text has no
 * sections.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Talk;

public class CvsFileUtil
{
    public static string[] getDataFromCvs(string fileName)
    {

        TextAsset binAsset2 = Resources.Load(fileName, typeof(TextAsset)) as TextAsset;
        string[] lineArray2 = binAsset2.text.Split(new string[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);

        string[] lineArray = lineArray2;

        List<string> dataList = new List<string>();

        for (int i = 1; i < lineArray.Length; i++)
        {

            if (lineArray[i].Trim().Length > 0)
            {
                dataList.Add(lineArray[i]);
            }
        }

        return dataAdapterListToArray(dataList);
    }
    /// <summary>
    /// 读取本地
    /// </summary>
    /// <param name="fileName"></param>
    /// <returns></returns>
    public static void GetFromLocal(string fileName)
    {
        // Fills the same manager fields as the coroutine loaders, but synchronously from a
        // Resources TextAsset and without the HasTalkSections check. The text must therefore split
        // into at least four sections, and each of sections 1 to 3 must keep one line; otherwise
        // the indexing or the Length - 1 array sizes throw.
        TextAsset binAsset2 = Resources.Load(fileName, typeof(TextAsset)) as TextAsset;
        // RemoveEmptyEntries drops empty sections, so a blank section between two separators
        // shifts every later section down by one index.
        string[] lineArray2 = binAsset2.text.Split(new string[] { "\r\n######\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);
        Talk.ParentTalkManage.GetInstance().introData = lineArray2[0];
        Debug.Log(Talk.ParentTalkManage.GetInstance().introData + "_____________________________");
        //解析第二部分
        string[] lineArray3 = lineArray2[2].Split(new string[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);
        // The first line of section 2 is split on commas into title, and each later line is stored
        // whole, so resultContent[k] holds line k+1 of the section.
        Talk.ParentTalkResultManage.GetInstance().resultContent = new string[lineArray3.Length - 1];
        Talk.ParentTalkResultManage.GetInstance().title = lineArray3[0].Split(',');
        for (int i = 1; i < lineArray3.Length; i++)
        {
            Talk.ParentTalkResultManage.GetInstance().resultContent[i - 1] = lineArray3[i];
        }
        //解析第一部分
        string[] lineArray1 = lineArray2[1].Split(new string[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);
        Talk.ParentTalkManage.GetInstance().talkListData = new string[lineArray1.Length - 1];
        for (int i = 1; i < lineArray1.Length; i++)
        {
            Talk.ParentTalkManage.GetInstance().talkListData[i - 1] = lineArray1[i];
        }
        //解析第三部分
        string[] lineArray = lineArray2[3].Split(new string[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);
        Talk.ParentTalkManage.GetInstance().resourseData = new string[lineArray.Length - 1];
        for (int i = 1; i < lineArray.Length; i++)
        {
            Talk.ParentTalkManage.GetInstance().resourseData[i - 1] = lineArray[i];
        }
        // All four fields are assigned before these two init calls, and event "301" is sent only
        // after both, so the data is in place when it fires.
        Talk.ParentTalkManage.GetInstance().initTaklManager();
        Talk.ParentTalkManage.GetInstance().InitResourseData();
        ParentEventManager.Instance.SendEvent("301",null);
    }


    /// <summary>
    /// Copies the list into a new array of the same length in the same order; an empty list gives
    /// an empty array.
    /// </summary>
    public static string[] dataAdapterListToArray(List<string> list)
    {
        string[] array = new string[list.Count];
        for (int i = 0; i < list.Count; i++)
        {
            array[i] = list[i];
        }

        return array;
    }

    /// <summary>
    /// Accepts talk text only when it split into at least four sections and each of sections 1 to 3
    /// still has a non-empty line after CRLF splitting. This keeps the Length - 1 array sizes used
    /// by the loaders at zero or more. A section made only of line breaks fails, and sections past
    /// index 3 are not checked.
    /// </summary>
    private static bool HasTalkSections(string[] talkData)
    {
        if (talkData == null || talkData.Length < 4)
        {
            return false;
        }
        for (int i = 1; i < 4; i++)
        {
            if (talkData[i].Split(new string[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries).Length < 1)
            {
                return false;
            }
        }
        return true;
    }

    //下载云控资源
    public static IEnumerator DownLoadCsvFromWeb(string url, string path)
    {

        // The text reaches the cache file only after it passes HasTalkSections, so a malformed
        // download neither overwrites the cached copy nor changes the managers.
        WWW www = new WWW(url);
        yield return www;
        string test = www.text;
        string[] talkData = test.Split(new string[] { "\r\n######\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);
        if (!HasTalkSections(talkData))
        {
            Debug.LogError("数据格式错误:" + url);
            yield break;
        }
        byte[] barr = System.Text.Encoding.UTF8.GetBytes(test);
        // The cache name is path with the URL's hash code appended directly, with no separator;
        // LoadFromLocal builds the same name from the same url and path to read it back.
        System.IO.File.WriteAllBytes(path + url.GetHashCode(), barr);
        Talk.ParentTalkManage.GetInstance().introData = talkData[0];
        string[] dataStr = talkData[2].Split(new string[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);
        Talk.ParentTalkResultManage.GetInstance().resultContent = new string[dataStr.Length - 1];
        Talk.ParentTalkResultManage.GetInstance().title = dataStr[0].Split(',');
        for (int i = 1; i < dataStr.Length; i++)
        {
            Talk.ParentTalkResultManage.GetInstance().resultContent[i - 1] = dataStr[i];
        }
        string[] allTalkData = talkData[1].Split(new string[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);
        Talk.ParentTalkManage.GetInstance().talkListData = new string[allTalkData.Length - 1];
        for (int i = 1; i < allTalkData.Length; i++)
        {
            Talk.ParentTalkManage.GetInstance().talkListData[i - 1] = allTalkData[i];
        }
        string[] dataResourse = talkData[3].Split(new string[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);
        Talk.ParentTalkManage.GetInstance().resourseData = new string[dataResourse.Length - 1];
        for (int i = 1; i < dataResourse.Length; i++)
        {
            Talk.ParentTalkManage.GetInstance().resourseData[i - 1] = dataResourse[i];
        }
        Talk.ParentTalkManage.GetInstance().initTaklManager();
        Talk.ParentTalkManage.GetInstance().InitResourseData();
        ParentEventManager.Instance.SendEvent("301",null);
    }


    public static IEnumerator LoadFromLocal(string url, string path)
    {
        // A null or empty url is swapped for a fixed fallback URL before hashing, so the file read
        // is the one cached for that fallback.
        if (string.IsNullOrEmpty(url))
        {
            Debug.LogError("URL为空");
            url = "http://m.talkdata.example/cms/webgame/client/test.txt";
        }
        string filePath = "file:///" + path + url.GetHashCode();
        WWW www = new WWW(filePath);
        yield return www;
        string[] talkData = www.text.Split(new string[] { "\r\n######\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);
        if (!HasTalkSections(talkData))
        {
            Debug.LogError("数据格式错误:" + filePath);
            yield break;
        }
        Talk.ParentTalkManage.GetInstance().introData = talkData[0];

        string[] dataStr = talkData[2].Split(new string[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);
        Talk.ParentTalkResultManage.GetInstance().resultContent = new string[dataStr.Length - 1];
        Talk.ParentTalkResultManage.GetInstance().title = dataStr[0].Split(',');
        for (int i = 1; i < dataStr.Length; i++)
        {

            Talk.ParentTalkResultManage.GetInstance().resultContent[i - 1] = dataStr[i];
        }

        string[] allTalkData = talkData[1].Split(new string[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);
        Talk.ParentTalkManage.GetInstance().talkListData = new string[allTalkData.Length - 1];
        for (int i = 1; i < allTalkData.Length; i++)
        {
            Talk.ParentTalkManage.GetInstance().talkListData[i - 1] = allTalkData[i];
        }
        string[] dataResourse = talkData[3].Split(new string[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);
        Talk.ParentTalkManage.GetInstance().resourseData = new string[dataResourse.Length - 1];
        for (int i = 1; i < dataResourse.Length; i++)
        {
            Talk.ParentTalkManage.GetInstance().resourseData[i - 1] = dataResourse[i];
        }
        Talk.ParentTalkManage.GetInstance().initTaklManager();
        Talk.ParentTalkManage.GetInstance().InitResourseData();
        ParentEventManager.Instance.SendEvent("301", null);
    }




    /// <summary>
    /// 天仙用的
    /// 下载云控资源
    /// </summary>
    public static IEnumerator DownLoadTxyCsvFromWeb(string url, string path)
    {

        // Tree-data variant: the text has no sections, only CRLF lines whose first line is
        // dropped. The check rejects only text with no non-empty line, so a one-line file passes
        // and leaves treeData empty; e.g. "h\r\nx\r\ny" stores ["x","y"].
        WWW www = new WWW(url);
        yield return www;
        string test = www.text;
        string[] data = test.Split(new string[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);
        if (data.Length < 1)
        {
            Debug.LogError("数据格式错误:" + url);
            yield break;
        }
        byte[] barr = System.Text.Encoding.UTF8.GetBytes(test);
        System.IO.File.WriteAllBytes(path + url.GetHashCode(), barr);
        ParentGameTxyManager.treeData = new string[data.Length - 1];
        for (int i = 1; i < data.Length; i++)
        {
            ParentGameTxyManager.treeData[i - 1] = data[i];
        }

        ParentEventManager.Instance.SendEvent("301", null);

    }/// <summary>
     /// 八大仙门用得
     /// 下载云控资源
     /// </summary>
    public static IEnumerator DownLoadGame8CsvFromWeb(string url, string path)
    {

        WWW www = new WWW(url);
        yield return www;
        string test = www.text;
        string[] data = test.Split(new string[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);
        if (data.Length < 1)
        {
            Debug.LogError("数据格式错误:" + url);
            yield break;
        }
        byte[] barr = System.Text.Encoding.UTF8.GetBytes(test);
        System.IO.File.WriteAllBytes(path + url.GetHashCode(), barr);
        // Same steps as DownLoadTxyCsvFromWeb, but the rows go into ParentTalkManager.treeData;
        // both send the same event "301" when done.
        ParentTalkManager.treeData = new string[data.Length - 1];
        for (int i = 1; i < data.Length; i++)
        {
            ParentTalkManager.treeData[i - 1] = data[i];
        }

        ParentEventManager.Instance.SendEvent("301", null);

    }
    /// <summary>
    /// 天仙用的
    /// 读取本地
    /// </summary>
    public static IEnumerator LoadFromLocalTxyCsvFile(string url, string path)
    {

        // Reads the file DownLoadTxyCsvFromWeb cached for the same path and url and fills
        // ParentGameTxyManager.treeData the same way, without writing anything back.
        string filePath = "file:///" + path + url.GetHashCode();
        WWW www = new WWW(filePath);
        yield return www;
        string[] data = www.text.Split(new string[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);
        if (data.Length < 1)
        {
            Debug.LogError("数据格式错误:" + filePath);
            yield break;
        }
        ParentGameTxyManager.treeData = new string[data.Length - 1];
        for (int i = 1; i < data.Length; i++)
        {
            ParentGameTxyManager.treeData[i - 1] = data[i];
        }
        ParentEventManager.Instance.SendEvent("301", null);
    }
    /// <summary>
    /// 八大仙门用得
    /// 读取本地
    /// </summary>
    public static IEnumerator LoadFromLocalGame8CsvFile(string url, string path)
    {

        // Local counterpart of DownLoadGame8CsvFromWeb, reading the file it cached for the same
        // path and url into ParentTalkManager.treeData.
        string filePath = "file:///" + path + url.GetHashCode();
        WWW www = new WWW(filePath);
        yield return www;
        string[] data = www.text.Split(new string[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);
        if (data.Length < 1)
        {
            Debug.LogError("数据格式错误:" + filePath);
            yield break;
        }
        ParentTalkManager.treeData = new string[data.Length - 1];
        for (int i = 1; i < data.Length; i++)
        {
            ParentTalkManager.treeData[i - 1] = data[i];
        }
        ParentEventManager.Instance.SendEvent("301", null);
    }
}
