/*
 * Holds test advice items (a title and content) and test answers.
 */
using UnityEngine;
using LitJson;

public class ParentTestAdviseItem
{
    public string title; //建议内容头
    public string content;//建议内容

}





public class ParentTestAnswer
{
    public string id;
    public string content;

}
