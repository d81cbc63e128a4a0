/*
 * Holds one talk's id, name, numeric status and description, read from JSON; ParentGameTxyManager
 * keys these by talkID.
 */
using UnityEngine;
using LitJson;

public class ParentGameTxyTalkInfo
{
    public string talkID;
    public string talkName;
    public int talkState;
    public string description;//描述
    public ParentGameTxyTalkInfo() { }
    public void InitTxyDataFromJson(JsonData json)
    {
        talkID = json["id"].ToString();
        talkName = json["name"].ToString();
        talkState = int.Parse(json["status"].ToString());
        description = json["description"].ToString();
    }
}
