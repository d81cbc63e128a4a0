/*
 * Holds one locally loaded question row with easy and hard variants, from which
 * ParentGameWtpgsManager builds a playable item.
 */
using UnityEngine;

public class ParentGameWtpgsItemData
{
    public int itemId;
    public string[] talkList;

    public string easyQuestionStr;
    public string hardQuestionStr;

    public string easyExplain;
    public string hardExplain;
    public string questionConetnt;

    public string sceneName;

    public ParentGameWtpgsItemData() { }

    public void initWithStr(string s)
    {
        Debug.Log(s);
        // Seven comma-separated fields: id, scene, easy question, hard question, easy explanation,
        // hard explanation and '|'-separated talk lines.
        string[] dataArray = s.Split(',');

        itemId = int.Parse(dataArray[0]);
        sceneName = dataArray[1];
        easyQuestionStr = dataArray[2];
        hardQuestionStr = dataArray[3];
        easyExplain = dataArray[4];
        hardExplain = dataArray[5];
        talkList = dataArray[6].Split('|');

        Debug.Log("...............");
        for (int i = 0; i < talkList.Length; i++)
        {
            Debug.Log(talkList[i]);
        }
    }
}
