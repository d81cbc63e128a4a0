/*
 * Keeps one shared instance holding three player choices, question texts, an analysis result and a
 * list of learning items, each filled from server JSON; getProgressContent packs the choices into
 * one string.
 */
using UnityEngine;
using LitJson;

public class ParentGameWxxManager
{
    public int choise1;
    public int choise2;
    public int choise3;
    public bool isRight;
    public DictionaryList<string, ParentGameWxxLearnItem> learnItemList;
    public string wxxBehavior1;
    public string wxxBehavior2;
    public string wxxFeel1;
    public string wxxFeel2;
    public string wxxAffect1;
    public string wxxAffect2;
    public string wxxDesc;

    public string wxxResultBehavior1;
    public string wxxResultBehavior1Resolve;
    public string wxxResultBehavior2;
    public string wxxResultBehavior2Resolve;


    public string wxxResultFeel1;
    public string wxxResultFeel1Resolve;
    public string wxxResultFeel2;
    public string wxxResultFeel2Resolve;

    public string wxxResultAffect1;
    public string wxxResultAffect1Resolve;
    public string wxxResultAffect2;
    public string wxxResultAffect2Resolve;

    public string wxxResultManAudioPath;
    public string wxxResultWomenAudioPath;

    public string rightSoundURL = string.Empty;
    private static ParentGameWxxManager instance;

    public ParentGameWxxManager() { }

    public static ParentGameWxxManager getInstance()
    {
        if (instance == null)
        {
            instance = new ParentGameWxxManager();
            // init runs only when the instance is first created; later resets need an explicit
            // init call.
            instance.init();
        }
        return instance;
    }

    public void init()
    {
        choise1 = 0;
        choise2 = 0;
        choise3 = 0;
    }

    /*进度内容, 共多少数据*/
    public string getProgressContent()
    {
        string result = string.Empty;
        // Choices 2, 0 and 1 give "2@0@1"; right after init the string is "0@0@0".
        result = choise1 + "@" + choise2 + "@" + choise3;
        return result;
    }


    public void initLearnList(LitJson.JsonData data)
    {
        // Replaces the whole list with one entry per array element, keyed by id; audioURL takes
        // the videoUrl field.
        learnItemList = new DictionaryList<string, ParentGameWxxLearnItem>();

        for (int i = 0; i < data.Count; i++)
        {
            LitJson.JsonData json = data[i];
            ParentGameWxxLearnItem item = new ParentGameWxxLearnItem();
            item.ID = json["id"].ToString();
            item.content = json["content"].ToString();
            item.audioURL = json["videoUrl"].ToString();
            learnItemList.Add(item.ID, item);
        }
    }


    //性格游戏 6 题目
    public void InitGameSixContentFromJson(LitJson.JsonData json)
    {
        // Copies two behavior, two feel and two affect texts plus the description, each as a
        // string.
        wxxBehavior1 = json["behavior1"].ToString();
        wxxBehavior2 = json["behavior2"].ToString();
        wxxFeel1 = json["feel1"].ToString();
        wxxFeel2 = json["feel2"].ToString();
        wxxAffect1 = json["affect1"].ToString();
        wxxAffect2 = json["affect2"].ToString();
        wxxDesc = json["desc"].ToString();
    } 
    //性格游戏 6  小易分析
    internal void InitGame6ResultFromJson(JsonData json)
    {
        // Only the string "1" counts as right; any other value gives false.
        isRight = json["isRight"].ToString() == "1" ? true : false;

        rightSoundURL = json["videoUrl"].ToString();

        wxxResultManAudioPath = json["manVideoUrl"].ToString();
        wxxResultWomenAudioPath = json["womenVideoUrl"].ToString();

        // Each of behavior, feel and affect splits on both ':' and '|', so "a:b|c:d" gives first
        // item a, its resolve text b, second item c and its resolve text d; at least four parts
        // are needed.
        string[] str1 = json["behavior"].ToString().Split(new char[] { ':', '|' });
        wxxResultBehavior1 = str1[0];
        wxxResultBehavior1Resolve = str1[1];
        wxxResultBehavior2 = str1[2];
        wxxResultBehavior2Resolve = str1[3];

        string[] str2 = json["feel"].ToString().Split(new char[] { ':', '|' });
        wxxResultFeel1 = str2[0];
        wxxResultFeel1Resolve = str2[1];
        wxxResultFeel2 = str2[2];
        wxxResultFeel2Resolve = str2[3];

        string[] str3 = json["affect"].ToString().Split(new char[] { ':', '|' });
        wxxResultAffect1 = str3[0];
        wxxResultAffect1Resolve = str3[1];
        wxxResultAffect2 = str3[2];
        wxxResultAffect2Resolve = str3[3];
    }
}
