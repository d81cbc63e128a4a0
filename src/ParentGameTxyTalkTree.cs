/*
 * Builds a node tree from comma-separated rows and tracks one current node with its children
 * cached. initTree starts at the node whose id is 0, and setCurrentNode moves elsewhere and
 * refreshes the cached children.
 */
using UnityEngine;
using System.Collections.Generic;

//家长游戏 图小易 聊天树
public class ParentGameTxyTalkTree
{
    public DictionaryList<int, ParentGameTxyTreeNode> nodelist;
    public ParentGameTxyTreeNode currentNode;
    public ParentGameTxyTreeNode rootNode;

    public List<ParentGameTxyTreeNode> currentNodeChildList;

    public ParentGameTxyTalkTree()
    {

    }
    public void initTree(string[] dataStr)
    {
        //解析字符串
        nodelist = new DictionaryList<int, ParentGameTxyTreeNode>();
        foreach (string item in dataStr)
        {
            ParentGameTxyTreeNode node = new ParentGameTxyTreeNode();
            node.initNodeWithStr(item);
            nodelist.Add(node.nodeId, node);
        }
        // A row with node id 0 must exist, since the root is looked up by that id.
        rootNode = nodelist.dictionary[0];
        currentNode = rootNode;
        currentNodeChildList = getChildListByParent(currentNode);
    }
    //设置当前节点
    public void setCurrentNode(int currentNodeID)
    {
        currentNode = nodelist.dictionary[currentNodeID];
        currentNodeChildList = getChildListByParent(currentNode);
    }

    //根据父节点获取所有的子节点
    List<ParentGameTxyTreeNode> getChildListByParent(ParentGameTxyTreeNode parentNode)
    {
        List<ParentGameTxyTreeNode> childLsit = new List<ParentGameTxyTreeNode>();
        // Every child id must name a node in nodelist; children come back in the order listed in
        // the parent's row.
        for (int i = 0; i < parentNode.childNodeIDList.Count; i++)
        {
            ParentGameTxyTreeNode child = nodelist.dictionary[parentNode.childNodeIDList[i]];
            childLsit.Add(child);
        }
        return childLsit;
    }
}
