/*
 * Two containers: a LinkInfo holds a name and its methods keyed by string, and each
 * MethodWithTagInfo holds an id and its tags keyed by string.
 */
using UnityEngine;

public class LinkInfo
{

    public string linkName;
    public DictionaryList<string, MethodWithTagInfo> methodList;

    public LinkInfo()
    {
        methodList = new DictionaryList<string, MethodWithTagInfo>();
    }
}

public class MethodWithTagInfo
{
    public string methodID;
    public DictionaryList<string, TagInfo> tagList;

    public MethodWithTagInfo()
    {
        tagList = new DictionaryList<string, TagInfo>();
    }
}
