/*
 * Holds one talk tree node parsed from a comma-separated row, with child node ids that link it to
 * others in ParentGameTxyTalkTree.
 */
using UnityEngine;
using System.Collections.Generic;

//家长游戏图小易聊天树节点
public class ParentGameTxyTreeNode
{
    public int talkId;
    public int nodeId;
    string answerTalkContent;
    public string[] answerTalkList;//考虑互动后状态
    public string answerBtnContent;//选项按钮上的文字
    public string questionConetnt;
    public int answerExpressionID;
    public int value;
    public List<int> childNodeIDList;

    public ParentGameTxyTreeNode()
    {

    }

    public bool isRoot
    {
        get { return nodeId == 0; }
    }
    public bool isLeaf
    {
        get { return childNodeIDList.Count <= 0; }
    }
    public void initNodeWithStr(string s)
    {
        Debug.Log(s);
        // Fields are talk id, node id, button text, '|'-separated talk lines, question,
        // '|'-separated child ids and value; e.g. "1,0,Hi,a|b,Q,1|2,5" gives children 1 and 2 and
        // value 5.
        string[] nodeDataArray = s.Split(',');
        //解析
        talkId = int.Parse(nodeDataArray[0]);
        nodeId = int.Parse(nodeDataArray[1]);
        answerBtnContent = nodeDataArray[2];
        answerTalkContent = nodeDataArray[3];
        answerTalkList = answerTalkContent.Split('|');
        questionConetnt = nodeDataArray[4];
        childNodeIDList = handleStrArray(nodeDataArray[5]);
        value = int.Parse(nodeDataArray[6]);
    }
    List<int> handleStrArray(string s)
    {
        List<int> list = new List<int>();
        // A blank field yields an empty list, which makes the node a leaf.
        if (s.Trim().Length > 0)
        {
            string[] intArray = (s.Split('|'));
            foreach (string item in intArray)
            {
                list.Add(int.Parse(item));
            }
        }
        return list;
    }
}
