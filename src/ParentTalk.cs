/*
 * Holds dialogue data. There are talk titles keyed by scene ID, a node tree for the current
 * dialogue, the items said so far, and a numbered record of visited nodes. initTaklManager builds
 * the tree from the static treeData and clears the items and progress. setProgress then appends
 * node IDs, which getProgressContent turns into a string and serverRecordLog logs.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class ParentTalkInfo
{
    public int talkID;
    public string talkName;
    public string talkBg;
    public string url;

    public void initDataFromJson(JsonData json)
    {
        // sceneId must be an integer string. It becomes the key in
        // ParentTalkManager.talkTitleList.
        talkID = int.Parse(json["sceneId"].ToString());
        talkName = json["name"].ToString();
        talkBg = json["picUrl"].ToString();
        url = json["url"].ToString();
    }
}








public class ParentTalkItem
{  //type==0 :为父母，1 为宝贝
    public int talkType;
    public string content;
    public int expressionID;//表情ID创建时给定，不同角色 保证相同表情ID相同

}

public class ParentTalkManager
{
    public ParentTalkTree talkTree;
    public List<ParentTalkItem> talkItemList;

    private static ParentTalkManager instance;
    public static ParentTalkManager getInstance()
    {
        if (instance == null)
        {
            instance = new ParentTalkManager();
        }
        return instance;
    }


    public DictionaryList<int, ParentTalkInfo> talkTitleList;
    public int talkID;
    /// <summary>
    /// Looks up by talkID, so talkID must match a key loaded by initTalkTitleList.
    /// </summary>
    public ParentTalkInfo currentTalk { get { return talkTitleList.getValue(talkID); } }

    public void initTalkTitleList(JsonData json)
    {
        talkTitleList = new DictionaryList<int, ParentTalkInfo>();
        for (int i = 0, c = json.Count; i < c; i++)
        {
            ParentTalkInfo tInfo = new ParentTalkInfo();
            tInfo.initDataFromJson(json[i]);
            talkTitleList.Add(tInfo.talkID, tInfo);
        }
    }


    public DictionaryList<int, int> progressList;
    public string progressStr;

    /// <summary>
    /// Must be assigned before initTaklManager, which builds the tree from it.
    /// </summary>
    public static string[] treeData;

    public string resultStr = string.Empty;

    public void initTaklManager()
    {
        talkTree = new ParentTalkTree();
        talkTree.initTree(treeData);
        talkItemList = new List<ParentTalkItem>();
        progressList = new DictionaryList<int, int>();

    }



    public void InitResultDataFromJson(JsonData json)
    {
        for (int i = 0, c = json.Count; i < c; i++)
        {
            resultStr = json["content"].ToString();
        }
    }


    /// <summary>
    /// Keys run 1, 2, 3 in call order. For example, the first call stores key 1 with the given node
    /// ID.
    /// </summary>
    public void setProgress(int nodeId)
    {
        int idx = progressList.Length() + 1;
        progressList.Add(idx, nodeId);
    }

    public string getProgressContent()
    {
        string res = string.Empty;
        // Starts at index 1, so the first recorded node is left out. With talkID 5 and nodes 1, 4,
        // 7 recorded, the result is "5:4@7".
        for (int i = 1; i < progressList.Length(); i++)
        { //list 从1开始取值
            res += progressList.getValueByIndex(i) + "@";
        }
        if (res.Length >= 1)
        {
            res = res.Substring(0, res.Length - 1);
        }
        res = this.talkID + ":" + res;
        progressStr = res;
        return res;
    }

    public void serverRecordLog()
    {


        // Takes the last progress key, which is the step count, and the node ID stored under it.
        int nextNodeId = progressList.keyList[progressList.Length() - 1];
        int currentNodeId = progressList.getValue(nextNodeId);
        LogRecord.gameRecordLog_8(string.Empty + this.talkID, nextNodeId, currentNodeId);
    }


    public void addTalkItem(ParentTalkItem item)
    {
        talkItemList.Add(item);
    }

}

public class ParentTalkTree
{
    public DictionaryList<int, ParentTreeNode> nodelist;
    public ParentTreeNode currentNode;
    public ParentTreeNode rootNode;
    public List<ParentTreeNode> currentNodeChildList;

    /// <summary>
    /// Each string defines one node. Node 1 must exist and becomes the root, and every child ID a
    /// node lists must also be among the strings.
    /// </summary>
    public void initTree(string[] dataStr)
    {
        nodelist = new DictionaryList<int, ParentTreeNode>();
        foreach (string str in dataStr)
        {
            Debug.Log(str + "--=-=-=-=-=-=-=-=-=-=-");
            ParentTreeNode node = new ParentTreeNode();
            node.initNodeWithStr(str);
            nodelist.Add(node.nodeId, node);
        }

        rootNode = nodelist.dictionary[1];
        currentNode = rootNode;
        currentNodeChildList = getChildListByParent(currentNode);
    }

    /// <summary>
    /// Also rebuilds the child list, so currentNodeChildList always belongs to currentNode.
    /// </summary>
    public void setCurrentNode(int currentNodeID)
    {
        currentNode = nodelist.dictionary[currentNodeID];
        currentNodeChildList = getChildListByParent(currentNode);

    }

    private List<ParentTreeNode> getChildListByParent(ParentTreeNode parentNode)
    {
        List<ParentTreeNode> tList = new List<ParentTreeNode>();

        for (int i = 0; i < parentNode.childNodeIDList.Count; i++)
        {
            ParentTreeNode tNode = nodelist.dictionary[parentNode.childNodeIDList[i]];
            tList.Add(tNode);
        }
        return tList;
    }
}
