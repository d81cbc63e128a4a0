/*
 * Holds one emotion question: its right type and words, its difficulty, and the type and words the
 * player picked. Rows come from a local CSV or server JSON, ParentGameXnalManager sets the picks,
 * and isSelectedRight compares them.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class ParentGameXnalItem
{
    public int itemId;//所有数据
    public string title;
    public string emotionType;//情绪
    public string[] emotionWords;//情绪关键词 1-2
    public int difficulty;//本题难度
    public string explain;//解释

    public int emotionTypeSelectedIndex;//玩家选择的 分类 index
    /// <summary>
    /// Set by setChoise in ParentGameXnalManager; null until the item is answered.
    /// </summary>
    public List<int> emotionWordsSelectedIndex;//玩家选择的 所有关键词 index

    /*玩家设置后才有的属性*/
    public string emotionTypeSelected;//玩家选择的 分类
    public string[] emotionWordsSelected;//玩家选择的 关键词

    public ParentGameXnalItem() { }

    public bool isSelectedRight
    {
        get
        {
            // Word counts must match first; CommonUtil.isTheSame then compares the contents: the
            // server's words are word-list places, as the chosen indices are.
            if (emotionWords.Length == emotionWordsSelected.Length)
            {
                return CommonUtil.isTheSame(emotionWords, emotionWordsSelectedIndex.ConvertAll(i => "" + i).ToArray());
            }
            return false;
        }
    }

    public void initFromStr(string s)
    {
        Debug.Log("...............xnal:" + s);
        // Fields are id, title, type, '|'-separated words and explanation; one word gives
        // difficulty 1, two or more give 2.
        string[] dataArray = s.Split(',');

        itemId = int.Parse(dataArray[0]);
        title = dataArray[1];
        emotionType = dataArray[2];
        emotionWords = dataArray[3].Split('|');
        if (emotionWords.Length == 1)
        {
            difficulty = 1;
        }
        else
        {
            difficulty = 2;
        }
        explain = dataArray[4];
    }

    public void initFromJson(JsonData json)
    {
        Debug.Log("+++++++++++++++" + json.ToJson());
        itemId = int.Parse(json["id"].ToString());

        title = json["question"].ToString();
        // A null type becomes an empty string; words split on '@' and difficulty comes from point.
        emotionType = json["type"] == null ? string.Empty : json["type"].ToString();
        emotionWords = (json["words"].ToString().Split('@'));
        difficulty = int.Parse(json["point"].ToString());
        explain = json["analysis"].ToString();

        Debug.Log("item:" + itemId + " title:" + title);
    }
}
