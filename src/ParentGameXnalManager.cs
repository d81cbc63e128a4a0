/*
 * Runs the emotion question game through one shared instance. Items come from server JSON or a
 * local CSV and are also sorted into pools by difficulty; index walks itemList_show, setClick
 * records each pick on the current item and tracks a run of right answers, and isOver ends the
 * game on the last item or after three right in a row. getProgressContent and initProgressFromStr
 * save and restore picks through progressStr. EMOTION_WORDS must be loaded before any pick is
 * recorded, since setChoise reads it.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class ParentGameXnalManager
{
    /// <summary>
    /// Type picks 1 to 3 map to these entries; 0 means no type.
    /// </summary>
    public static string[] EMOTION_TYPE = new string[] { "正性", "中性", "负性" };
    /// <summary>
    /// Filled by initWordListFromJson; word picks are 1-based positions in this array.
    /// </summary>
    public static string[] EMOTION_WORDS = null;

    public int selectedType;
    public int difficulty = 1;
    public int index;
    public int maxIndex;


    private DictionaryList<string, ParentGameXnalItem> itemList_all;
    private List<ParentGameXnalItem> itemList_all_1;
    private List<ParentGameXnalItem> itemList_all_2;
    private List<ParentGameXnalItem> itemList_all_3;

    public List<ParentGameXnalItem> itemList_show;
    private DictionaryList<string, string> progressList;
    public string progressStr;

    /// <summary>
    /// Right answers in a row; a wrong answer resets it to 0.
    /// </summary>
    public int continueRightNum;
    public int resultScore;//1-3 

    public string resultContent;

    private static ParentGameXnalManager instance;

    public ParentGameXnalManager() { }

    public static ParentGameXnalManager getInstance()
    {
        if (instance == null)
        {
            instance = new ParentGameXnalManager();
        }
        return instance;
    }

    public ParentGameXnalItem currentItem
    {
        get { return itemList_show[index]; }
    }

    public void init()
    {
        // init does not load items; one of the list loaders must run before currentItem is read.
        progressList = new DictionaryList<string, string>();
        index = 0;
        continueRightNum = 0;
    }
    private void initListShowFromLocal()
    {
        itemList_all = new DictionaryList<string, ParentGameXnalItem>();
        itemList_all_1 = new List<ParentGameXnalItem>();
        itemList_all_2 = new List<ParentGameXnalItem>();
        itemList_all_3 = new List<ParentGameXnalItem>();
        itemList_show = new List<ParentGameXnalItem>();

        string[] list = CvsFileUtil.getDataFromCvs("游戏_喜怒哀乐知多少");

        foreach (string s in list)
        {
            ParentGameXnalItem item = new ParentGameXnalItem();
            item.initFromStr(s);
            itemList_all.Add(string.Empty + item.itemId, item);

            if (item.difficulty == 1)
            {
                itemList_all_1.Add(item);
            }
            else
            {
                itemList_all_2.Add(item);
            }
        }

        List<int> nums = null;
        // Five random picks from the one-word pool, then five from the rest, so easy items come
        // first in itemList_show.
        nums = CommonUtil.getRandomList(itemList_all_1.Count, 5);
        foreach (int num in nums)
        {
            itemList_show.Add(itemList_all_1[num]);
        }

        nums = CommonUtil.getRandomList(itemList_all_2.Count, 5);
        foreach (int num in nums)
        {
            itemList_show.Add(itemList_all_2[num]);
        }

    }

    public void initListShowFromJson(JsonData json)
    {
        itemList_all = new DictionaryList<string, ParentGameXnalItem>();
        itemList_all_1 = new List<ParentGameXnalItem>();
        itemList_all_2 = new List<ParentGameXnalItem>();
        itemList_all_3 = new List<ParentGameXnalItem>();
        itemList_show = new List<ParentGameXnalItem>();

        List<ParentGameXnalItem>[] list = new List<ParentGameXnalItem>[3];
        list[0] = itemList_all_1;
        list[1] = itemList_all_2;
        list[2] = itemList_all_3;

        int length = json.Count;
        for (int i = 0; i < length; i++)
        {
            ParentGameXnalItem item = new ParentGameXnalItem();
            item.initFromJson(json[i]);
            // Every item joins the show list in server order; only difficulties 1, 2 and 3 also go
            // into a pool, and other values are left out of the pools.
            itemList_show.Add(item);
            switch (item.difficulty)
            {
                case 1:
                    list[0].Add(item);
                    break;
                case 2:
                    list[1].Add(item);
                    break;
                case 3:
                    list[2].Add(item);
                    break;
            }

            itemList_all.Add(string.Empty + item.itemId, item);
        }
    }

    /*服务器词汇表*/
    public void initWordListFromJson(LitJson.JsonData json)
    {
        int length = json.Count;
        // Replaces the static word list; entry i holds the name of element i, so word pick i + 1
        // means that name.
        EMOTION_WORDS = new string[length];

        for (int i = 0; i < length; i++)
        {
            EMOTION_WORDS[i] = json[i]["name"].ToString();
        }
    }

    public void next()
    {
        if (!isLast())
        {
            index++;
            // A new item starts with no type selected.
            selectedType = 0;
        }
    }

    public bool isLast()
    {
        // An empty show list counts as last, since 0 >= -1.
        if (index >= itemList_show.Count - 1)
            return true;

        return false;
    }

    public bool isFistStepOver()
    {
        // Stage ends are counted from pool sizes: with 5 difficulty-1 items this is true at index
        // 4, and isSecondStepOver with 5 more is true at index 9.
        if (index == itemList_all_1.Count - 1)
        {
            return true;
        }
        return false;
    }

    public bool isSecondStepOver()
    {
        if (index == itemList_all_1.Count + itemList_all_2.Count - 1)
        {
            return true;
        }
        return false;
    }

    public void setClick(int emotionType, List<int> emotionWords)
    {
        // The pick is stored before the check, since isSelectedRight reads it from the item.
        setChoise(currentItem, emotionType, emotionWords);

        if (currentItem.isSelectedRight)
        {
            continueRightNum++;
        }
        else
        {
            continueRightNum = 0;
        }
    }

    public void serverRecordLod(int emotionType, int difficulty, List<int> emotionWords)
    {
        string result = string.Empty;
        foreach (int item in emotionWords)
        {
            result += item + "_";
        }
        // Words are joined with '_' and sent after the type, so type 2 with words 1 and 4 logs
        // "2@1_4" for the current item.
        int l = result.Length;
        if (result.Length > 0)
        {
            result = result.Substring(0, l - 1);
        }
        LogRecord.gameRecordLog_3(currentItem.itemId, difficulty, emotionType + "@" + result);
    }

    private void setChoise(ParentGameXnalItem item, int emotionType, List<int> emotionWords)
    {
        item.emotionTypeSelectedIndex = emotionType;
        item.emotionWordsSelectedIndex = emotionWords;

        // Type 0 gives an empty name; 1 to 3 pick from EMOTION_TYPE.
        string emotionTypeStr = emotionType == 0 ? string.Empty : EMOTION_TYPE[emotionType - 1];

        item.emotionTypeSelected = emotionTypeStr;

        int length = emotionWords.Count;

        string[] items = new string[length];
        for (int i = 0; i < emotionWords.Count; i++)
        {
            // Word picks are 1-based, so pick 3 reads EMOTION_WORDS[2].
            items[i] = EMOTION_WORDS[emotionWords[i] - 1];
        }
        item.emotionWordsSelected = items;
    }

    public bool isOver()
    {
        if (isLast() || continueRightNum >= 3)
        {
            // Ending the game also clears the selected type.
            selectedType = 0;
            return true;
        }
        return false;
    }
    /*进度内容, 共多少数据*/
    public string getProgressContent()
    {
        string result = string.Empty;
        foreach (ParentGameXnalItem item in itemList_show)
        {
            // An item never answered (the game ended early) is left out.
            if (item.emotionWordsSelectedIndex == null)
            {
                continue;
            }
            string c = string.Empty;
            foreach (int s in item.emotionWordsSelectedIndex)
            {
                c += s + "_";
            }
            if (c.Length >= 1)
            {
                c = c.Substring(0, c.Length - 1);
            }
            // Each item is saved as "id:type@w1_w2", e.g. "12:3@2_5".
            result += item.itemId + ":" + item.emotionTypeSelectedIndex + "@" + c + "|";
        }
        // Drops the trailing '|'; with nothing answered the result is empty.
        if (result.Length >= 1)
        {
            result = result.Substring(0, result.Length - 1);
        }
        progressStr = result;
        return result;
    }

    public void initProgressFromStr()
    {
        // Needs itemList_all and EMOTION_WORDS loaded, and every saved id must be in itemList_all;
        // e.g. "7:1@4" restores type 1 and word 4 on item 7.
        string[] s = progressStr.Split('|');
        foreach (string item in s)
        {
            string[] list = item.Split(':');
            string index = list[0];
            int type = int.Parse(list[1].Split('@')[0]);//选中的类型
            string str = list[1].Split('@')[1];

            // An entry with no words gives "", which is skipped and leaves the word list empty.
            string[] selectWords = str.Split(new char[] { '_' }, System.StringSplitOptions.RemoveEmptyEntries);
            List<int> wordList = new List<int>();
            foreach (string num in selectWords)
            {
                wordList.Add(int.Parse(num));
            }
            Debug.Log("+++itemID:" + index);
            ParentGameXnalItem itemT = itemList_all.getValue(index);

            itemT.emotionTypeSelectedIndex = type;
            setChoise(itemT, type, wordList);
        }
    }
}
