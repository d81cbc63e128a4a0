/*
 * Holds one question item: its question, two answer codes, which code is right and the player's
 * choice. Items are filled from server JSON here or by ParentGameWtpgsManager from local rows, and
 * getStrFrom turns answer codes into display words.
 */
using UnityEngine;
using LitJson;

public class ParentGameWtpgsItem
{
    //所有数据
    public int itemId;
    public string[] talkList;
    public string questionConetnt;

    public int itemAnswerType;
    public int itemDifficulty;
    public string answerStr1;
    public string answerStr2;
    public int rightAnswer;//1表示str1正确
    //玩家的选择
    public int choiseAnswer;//1表示选择了str1

    public string explain;
    public string sceneName;

    public ParentGameWtpgsItem()
    {

    }

    public bool isChoiseRight
    {
        get
        {
            // choiseAnswer stays 0 until set, so an unset item counts as wrong whenever
            // rightAnswer is 1 or 2.
            return rightAnswer == choiseAnswer;
        }
    }
    public string rightAnswerStr
    {
        get
        {
            // Any value other than 1 selects answerStr2.
            string result = rightAnswer == 1 ? answerStr1 : answerStr2;
            return getStrFrom(result);
        }
    }
    public string choiseAnswerStr
    {
        get
        {
            string result = choiseAnswer == 1 ? answerStr1 : answerStr2;
            return getStrFrom(result);
        }
    }

    public string getStrFrom(string c)
    {
        string result = string.Empty;
        // Maps the codes c, m, f, y, n, s and ns to display words; any other code gives an empty
        // string.
        if (c == "c")
        {
            result = "孩子";
        }
        else if (c == "m")
        {
            result = "妈妈";
        }
        else if (c == "f")
        {
            result = "爸爸";
        }
        else if (c == "y")
        {
            result = "是";
        }
        else if (c == "n")
        {
            result = "不是";
        }
        else if (c == "s")
        {
            result = "应该";
        }
        else if (c == "ns")
        {
            result = "不应该";
        }
        return result;
    }

    public void initFromJson(JsonData data)
    {
        itemId = int.Parse(data["id"].ToString());
        questionConetnt = data["question"].ToString();

        answerStr1 = data["answer1"].ToString();
        answerStr2 = data["answer2"].ToString();
        // The server names the right answer by its text: a match with answer1 gives 1, anything
        // else gives 2.
        rightAnswer = data["rightAnswer"].ToString() == answerStr1 ? 1 : 2;
        itemDifficulty = int.Parse(data["mode"].ToString());

        talkList = data["dialog"].ToString().Split('|');

        explain = data["analysis"].ToString();

        // Type 1 for c, m or f, 2 for y or n, 3 for all others, judged from answerStr1 only.
        if (answerStr1 == "c" || answerStr1 == "m" || answerStr1 == "f")
        {
            itemAnswerType = 1;
        }
        else if (answerStr1 == "y" || answerStr1 == "n")
        {
            itemAnswerType = 2;
        }
        else
        {
            itemAnswerType = 3;
        }
    }
}
