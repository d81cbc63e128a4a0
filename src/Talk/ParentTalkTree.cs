/*
 * Builds the dialogue graph from node rows and tracks the current node and its resolved children.
 * initTree must run before setCurrentNode, because both rely on nodelist. Every child reference is
 * turned into the node object with the same id.
 */
using System.Collections.Generic;



namespace Talk
{
    public class ParentTalkTree
    {
        public DictionaryList<string, ParentTalkTreeNode> nodelist;
        public ParentTalkTreeNode currentNode;
        public ParentTalkTreeNode rootNode;
        public List<ParentTalkTreeNode> currentNodeChildList;
        public ParentTalkTree()
        {

        }

        /// <summary>
        /// The node at index 0 of nodelist becomes the root and the starting current node. An empty
        /// dataStr therefore gives no root.
        /// </summary>
        public void initTree(string[] dataStr)
        {
            nodelist = new DictionaryList<string, ParentTalkTreeNode>();
            foreach (string str in dataStr)
            {
                ParentTalkTreeNode item = new ParentTalkTreeNode();
                item.initNodeWithStr(str);
                nodelist.Add(item.nodeId, item);

            }
            rootNode = nodelist.getValueByIndex(0);
            currentNode = rootNode;
            currentNodeChildList = getChildListByParent(currentNode);
        }

        /// <summary>
        /// The id must be a key already present in nodelist.
        /// </summary>
        public void setCurrentNode(string currentNodeID)
        {
            currentNode = nodelist.dictionary[currentNodeID];
            currentNodeChildList = getChildListByParent(currentNode);
        }

        /// <summary>
        /// Every choice's nodeId must name a node in the tree, or the lookup fails. A node with no
        /// choices gives an empty list.
        /// </summary>
        private List<ParentTalkTreeNode> getChildListByParent(ParentTalkTreeNode parentNode)
        {
            List<ParentTalkTreeNode> list = new List<ParentTalkTreeNode>();
            for (int i = 0; i < parentNode.childNodeList.Count; i++)
            {
                ParentTalkTreeNode item = nodelist.dictionary[parentNode.childNodeList[i].nodeId];
                list.Add(item);

            }
            return list;
        }
    }
}
