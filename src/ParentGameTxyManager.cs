/*
 * Keeps one talk game's state in a single shared instance: talk info parsed from JSON, a talk tree
 * built from the static treeData rows, and the node ids the player has passed. setProgress appends
 * node ids, getProgressContent packs them into progressStr, and getShowItemFromProgressStr maps
 * that string back to tree nodes.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

//图小易游戏管理
public class ParentGameTxyManager
{
    public DictionaryList<string, ParentGameTxyTalkInfo> talkInfoList;//接口数据
    public ParentGameTxyTalkTree talkTree;
    public List<ParentGameTxyTalkItem> talkItemList;
    public string resultStr = string.Empty;
    public string resultScore = "A";
    public string resultDetail = string.Empty;
    public string talkID = "1";

    private static ParentGameTxyManager instance;

    public ParentGameTxyManager()
    {
        // resultDetailList is static, so each new instance replaces it with an empty list.
        initResultDetailList();
    }
    public static ParentGameTxyManager getInstance()
    {
        if (instance == null)
        {
            instance = new ParentGameTxyManager();
        }
        return instance;
    }
    private static DictionaryList<string, string> resultDetailList;
    public void initResultDetailList()
    {
        resultDetailList = new DictionaryList<string, string>();
    }

    public void initTalkInfoList(LitJson.JsonData data)
    {
        talkInfoList = new DictionaryList<string, ParentGameTxyTalkInfo>();
        for (int i = 0; i < data.Count; i++)
        {
            ParentGameTxyTalkInfo item = new ParentGameTxyTalkInfo();
            item.InitTxyDataFromJson(data[i]);
            talkInfoList.Add(item.talkID, item);
        }
    }
    private List<int> progressList;
    public string progressStr;
    public void initTalkManager()
    {
        progressList = new List<int>();
        talkTree = new ParentGameTxyTalkTree();
        // treeData must be filled before this runs; the call also clears the progress and talk
        // item lists.
        talkTree.initTree(treeData);
        talkItemList = new List<ParentGameTxyTalkItem>();
    }
    public static string[] treeData;

    public void addTalkItem(ParentGameTxyTalkItem item)
    {
        talkItemList.Add(item);
    }

    public void setProgress(int nodeID)
    {
        progressList.Add(nodeID);
    }
    public void serverRecordLog(int nodeID)
    {
        // Logs the talk id, the number of nodes passed so far and the new node id.
        LogRecord.gameRecordLog_4(talkID, progressList.Count, nodeID);
    }
    //获取进度内容
    public string getProgressContent()
    {
        string result = string.Empty;
        for (int j = 0; j < progressList.Count; j++)
        {
            result += progressList[j] + "@";
        }
        if (result.Length >= 1)
        {
            result = result.Substring(0, result.Length - 1);
        }
        // For talkID "1" and progress 0, 3, 7 the result is "1:0@3@7"; with no progress it is
        // "1:".
        result = talkID + ":" + result;
        progressStr = result;
        return result;
    }

    //得到以前已经完成的节点集合  通过进度
    public List<ParentGameTxyTreeNode> getShowItemFromProgressStr()
    {
        if (talkTree == null)
        {
            // Building the tree here also clears the progress list, but progressStr is kept.
            initTalkManager();
        }
        List<ParentGameTxyTreeNode> list = new List<ParentGameTxyTreeNode>();
        // Takes the part after ':' and reads each '@'-separated id, so "1:0@3" gives nodes 0 and 3
        // in that order.
        string[] listStr = progressStr.Split(':')[1].Split('@');
        foreach (string item in listStr)
        {
            ParentGameTxyTreeNode node = talkTree.nodelist.getValue(int.Parse(item));
            list.Add(node);
        }
        return list;
    }
}
