/*
 * Runs the question game through one shared instance. Rows come from a local CSV via
 * initShowListFromLocal, which draws ROUND_ITEM_COUNT of them into itemShowList at easy or hard
 * difficulty, or a round comes ready-made from server JSON via initShowListFromJson. currentIndex
 * steps through the show list, and player choices stored on the items are saved and restored
 * through progressStr by getProgressContent, initProgressFromStr and handleShowList. init must run
 * before the talk history or progress list are used.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

//问题 抛给 谁
public class ParentGameWtpgsManager
{
    public string easyDes;
    public string hardDes;

    public List<ParentGameWtpgsTalkItem> talkHistoryList;

    public DictionaryList<string, ParentGameWtpgsItemData> itemAllList;//所有的
    public List<ParentGameWtpgsItem> itemShowList;
    public int currentIndex;
    private DictionaryList<string, string> progressList;
    public string progressStr;
    /// <summary>
    /// Items drawn per round; also sets the pass mark in isRoundPass.
    /// </summary>
    public static int ROUND_ITEM_COUNT = 3;

    public int roundNum;//局数

    public string resultType;//结果
    public string resultContent;
    private static ParentGameWtpgsManager instance;

    public ParentGameWtpgsManager() { }
    public static ParentGameWtpgsManager getInstance()
    {
        if (instance == null)
        {
            instance = new ParentGameWtpgsManager();
        }
        return instance;
    }
    public ParentGameWtpgsItem CurrentItem
    {
        get { return itemShowList[currentIndex]; }
    }

    public void nextItem()
    {
        // nextItem and preItem both stop at the ends, so currentIndex stays between 0 and Count -
        // 1 for a non-empty list.
        if (!isLastItem())
        {
            currentIndex++;
        }
    }

    public void preItem()
    {
        if (!isFirstItem())
        {
            currentIndex--;
        }
    }

    public bool isFirstItem()
    {
        if (currentIndex <= 0)
            return true;
        return false;
    }

    public bool isLastItem()
    {
        // An empty list counts as being at its last item, since 0 >= -1.
        if (currentIndex >= itemShowList.Count - 1)
            return true;
        return false;
    }

    public void addTalkItemToHistory(ParentGameWtpgsTalkItem item)
    {
        talkHistoryList.Add(item);
    }
    public void init()
    {
        talkHistoryList = new List<ParentGameWtpgsTalkItem>();
        progressList = new DictionaryList<string, string>();
        roundNum = 0;
        currentIndex = 0;
    }
    /*随机生成数量为Length的列表，并装添加到结果列表中去*/
    public void generateListBy(int difficulty, int length)
    {
        // Random positions come from CommonUtil.getRandomList over the whole itemAllList, and the
        // loop reads length of them.
        List<int> randomNums = CommonUtil.getRandomList(itemAllList.Length(), length);
        for (int i = 0; i < length; i++)
        {
            ParentGameWtpgsItem item = getItemFromData(itemAllList.getValueByIndex(randomNums[i]), difficulty);
            itemShowList.Add(item);
        }
    }
    private ParentGameWtpgsItem getItemFromData(ParentGameWtpgsItemData itemData, int difficulty)
    {
        ParentGameWtpgsItem item = new ParentGameWtpgsItem();
        item.itemId = itemData.itemId;
        item.talkList = itemData.talkList;
        item.itemDifficulty = difficulty;

        string q = string.Empty;
        // Difficulty 1 takes the easy question and explanation; any other value takes the hard
        // ones.
        if (difficulty == 1)
        {
            q = itemData.easyQuestionStr;
            item.explain = itemData.easyExplain;
        }
        else
        {
            q = itemData.hardQuestionStr;
            item.explain = itemData.hardExplain;
        }

        item.sceneName = itemData.sceneName;

        // The question string is "question|answer1|answer2|right"; e.g. "Q|c|m|2" gives answers c
        // and m, right answer 2 and answer type 1.
        string[] questionArray = q.Split('|');

        item.questionConetnt = questionArray[0];
        item.answerStr1 = questionArray[1];
        item.answerStr2 = questionArray[2];
        item.rightAnswer = int.Parse(questionArray[3]);

        if (item.answerStr1 == "c" || item.answerStr1 == "m" || item.answerStr1 == "f")
        {
            item.itemAnswerType = 1;
        }
        else if (item.answerStr1 == "y" || item.answerStr1 == "n")
        {
            item.itemAnswerType = 2;
        }
        else
        {
            item.itemAnswerType = 3;
        }
        return item;
    }

    public void setProgress(string index, string str)
    {
        // Keys are item id strings, as handleShowList later looks them up.
        progressList.Add(index, str);
    }
    /*进度内容, 共多少数据*/
    public string getProgressContent()
    {
        string result = string.Empty;
        for (int i = 0; i < itemShowList.Count; i++)
        {
            ParentGameWtpgsItem item = itemShowList[i];
            // Each item is written as "id:choice:difficulty"; items (5, choice 1, easy) and (9,
            // choice 2, hard) give "5:1:1|9:2:2".
            result += item.itemId + ":" + item.choiseAnswer + ":" + item.itemDifficulty + "|";
        }
        if (result.Length >= 1)
        {
            result = result.Substring(0, result.Length - 1);
        }
        progressStr = result;
        return result;
    }
    public void initProgressFromStr()
    {
        // Only the first two fields of each entry are kept, mapping item id to choice; the
        // difficulty part is not read back.
        progressList = new DictionaryList<string, string>();

        string[] s = progressStr.Split('|');
        foreach (string item in s)
        {
            string[] list = item.Split(':');
            string index = list[0];
            string value = list[1];
            progressList.Add(index, value);
        }
    }
    public void initShowListFromLocal()
    {
        itemAllList = new DictionaryList<string, ParentGameWtpgsItemData>();

        string[] list = CvsFileUtil.getDataFromCvs("游戏_问题抛给谁");

        foreach (string s in list)
        {
            ParentGameWtpgsItemData item = new ParentGameWtpgsItemData();
            item.initWithStr(s);
            // Each row is keyed by its id written as a string.
            itemAllList.Add(string.Empty + item.itemId, item);
        }

        // The last round is judged before its show list is replaced.
        bool roundPass = roundNum > 0 && isRoundPass();
        itemShowList = new List<ParentGameWtpgsItem>();

        // The first round is always easy; later rounds go hard only when the last round passed.
        if (roundNum == 0)
        {
            generateListBy(1, ROUND_ITEM_COUNT);
        }
        else if (roundPass)
        {
            generateListBy(2, ROUND_ITEM_COUNT);
        }
        else
        {
            generateListBy(1, ROUND_ITEM_COUNT);
        }
    }
    public void initShowListFromJson(LitJson.JsonData data)
    {
        itemShowList = new List<ParentGameWtpgsItem>();
        // A null description becomes an empty string.
        easyDes = data["easyDescription"] == null ? string.Empty : data["easyDescription"].ToString();
        hardDes = data["diffDescription"] == null ? string.Empty : data["diffDescription"].ToString();

        LitJson.JsonData contentData = data["contentList"];

        int length = contentData.Count;
        for (int i = 0; i < length; i++)
        {
            ParentGameWtpgsItem item = new ParentGameWtpgsItem();
            item.initFromJson(contentData[i]);
            itemShowList.Add(item);
        }
    }

    public void handleShowList()
    {
        for (int i = 0; i < itemShowList.Count; i++)
        {
            // Must follow initProgressFromStr: every show item's id needs an entry in
            // progressList, whose value is parsed as the choice.
            itemShowList[i].choiseAnswer = int.Parse(progressList.getValue(string.Empty + itemShowList[i].itemId));
        }
    }

    public bool isRoundPass()
    {
        int c = 0;
        // Counts the right answers of the round in the show list; two right answers is a pass.
        for (int i = 0; i < itemShowList.Count; i++)
        {
            if (itemShowList[i].isChoiseRight)
                c++;
        }
        if (c >= ROUND_ITEM_COUNT - 1)
            return true;
        return false;
    }
}
