/*
 * Keeps task cards. Every card's static data comes from CSV rows loaded once in the constructor
 * into taskCardAllData, keyed by card ID. initTaskCardList then builds today's cards from server
 * JSON and sorts their IDs into to-do and finished lists, and also builds a separate list of all
 * assigned cards. Every card ID the server sends has to exist in the CSV data, because cards are
 * created by lookup there.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class ParentTaskCard
{
    public int ID;
    public ParentTaskCardData taskData;
    public int completeDays;
    public int insistDays;
    public bool isCompleteToday;

    /// <summary>
    /// completeDays and the today flag are reset here. insistDays is not set, so on a new card it
    /// stays 0 until the JSON overload of newTaskCard fills it.
    /// </summary>
    public void initWithData(ParentTaskCardData data)
    {
        this.ID = data.ID;
        this.taskData = data;
        this.completeDays = 0;
        this.isCompleteToday = false;
    }


}


public class ParentTaskCardData
{
    //ID,name,难度,亲密度,坚持总周数,坚持总月数,坚持一天任务完成值,完成一次任务计分值,发卡时间（几月几日）,待完成任务,任务卡片恭喜提示语,卡片图片名
    public int ID;
    public string title;
    public float difficultyValue;   //难度
    public float intimacyValue;     //亲密度
    public float insistValue;       // 持久度
    public float score;             //hp
    public int pushDay;             // 发送日期过期
    public int pushMouthNum;        //发送月数（对应状态建议）

    public string des_1;            //待做
    public string des_2;            //待做
    public string picName;

    /// <summary>
    /// A row needs at least 12 comma-separated columns, and columns 6 and 7 are not read. Column 8
    /// is "day_month", so "3_2" gives pushDay 3 and pushMouthNum 2.
    /// </summary>
    public void initWithStr(string sData)
    {
        string[] sArray = sData.Split(',');
        ID = int.Parse(sArray[0]);
        title = sArray[1];
        difficultyValue = float.Parse(sArray[2]);
        intimacyValue = float.Parse(sArray[3]);
        insistValue = float.Parse(sArray[4]);
        score = float.Parse(sArray[5]);

        string[] dayArray = sArray[8].Split('_');
        pushDay = int.Parse(dayArray[0]);
        pushMouthNum = int.Parse(dayArray[1]);


        des_1 = sArray[9];
        des_2 = sArray[10];
        picName = sArray[11];



    }
}




public class ParentTaskCardManager
{  //管理某一类卡片；调试从cv中读取数据；真实情况从网络获得数据

    private static ParentTaskCardManager instance;
    private DictionaryList<int, ParentTaskCardData> taskCardAllData;

    public DictionaryList<int, ParentTaskCard> taskCardList;

    /// <summary>
    /// Created only by initTaskCardList, so it stays null until that runs.
    /// </summary>
    public DictionaryList<int, ParentTaskCard> taskCardList_all;

    public List<int> taskCardIDList_todo;

    public List<int> taskCardIDList_finish;

    public ParentTaskCard currentTaskCard;


    public DictionaryList<int, ParentTaskCard> newRecevieList;

    public bool bTodayEverHandleCard;

    public static string[] TASKCARD_DATA;

    public Dictionary<int, List<int>> taskCardDayPushData;  //临时变量，保存发卡信息，上线之后服务器保存。

    /// <summary>
    /// Loads the CSV data first, because every other method builds cards by looking up
    /// taskCardAllData.
    /// </summary>
    public ParentTaskCardManager()
    {

        initData();
    }

    public static ParentTaskCardManager getInstance()
    {
        if (instance == null)
        {
            instance = new ParentTaskCardManager();
        }
        return instance;
    }

    public ParentTaskCard newTaskCard(int cardID)
    {
        ParentTaskCardData data = taskCardAllData.dictionary[cardID];
        ParentTaskCard card = new ParentTaskCard();
        card.initWithData(data);
        return card;
    }

    private ParentTaskCard newTaskCard(JsonData taskData)
    {
        int cardID = int.Parse(taskData["id"].ToString());
        ParentTaskCardData data = taskCardAllData.dictionary[cardID];
        ParentTaskCard card = new ParentTaskCard();
        card.initWithData(data);
        // doTask "0" means not done today, and any other value means done.
        card.isCompleteToday = taskData["doTask"].ToString() == "0"?false:true;
        card.completeDays = int.Parse(taskData["totalDay"].ToString());
        card.insistDays = int.Parse(taskData["continueDay"].ToString());
        return card;
    }

    public void initTaskCardList(JsonData jsonData)
    {
        JsonData array1 = jsonData["todayTask"];
        JsonData array2 = jsonData["allTaskIds"];

        taskCardList = new DictionaryList<int, ParentTaskCard>();
        taskCardList_all = new DictionaryList<int, ParentTaskCard>();
        // These lists are cleared, not recreated. They come from initData, so references held
        // elsewhere stay valid.
        taskCardIDList_todo.Clear();
        taskCardIDList_finish.Clear();

        for (int i = 0; i < array1.Count; i++)
        {
            JsonData sData = array1[i];
            addCard(sData);
        }


        for (int i = 0; i < array2.Count; i++)
        {
            int cardID = int.Parse(array2[i].ToString());
            ParentTaskCardData data = taskCardAllData.dictionary[cardID];
            ParentTaskCard card = new ParentTaskCard();
            card.initWithData(data);
            taskCardList_all.Add(cardID, card);
        }
    }


    private void addCard(JsonData taskJson)
    {
        int cardID = int.Parse(taskJson["id"].ToString());

        // Duplicate IDs in todayTask are ignored after the first one, so each card is counted in
        // only one of the to-do and finished lists.
        if (!this.taskCardList.keyList.Contains(cardID))
        {
            ParentTaskCard tCard = newTaskCard(taskJson);
            taskCardList.Add(tCard.ID, tCard);
            if (tCard.isCompleteToday)
            {
                taskCardIDList_finish.Add(tCard.ID);
            }
            else
            {
                taskCardIDList_todo.Add(tCard.ID);
            }
        }
    }

    /// <summary>
    /// Unlike the JSON overload, this one does not add the card to the to-do or finished lists.
    /// </summary>
    private void addCard(int cardID)
    {
        if (!this.taskCardList.keyList.Contains(cardID))
        {
            ParentTaskCard tCard = newTaskCard(cardID);
            taskCardList.Add(tCard.ID, tCard);
        }
    }

    public void addNewCardList(List<int> idList)
    {
        newRecevieList = new DictionaryList<int, ParentTaskCard>();
        foreach (int cardID in idList)
        {
            addCard(cardID);
            // Creates a second card object, so newRecevieList and taskCardList hold different
            // instances for the same ID.
            newRecevieList.Add(cardID, newTaskCard(cardID));
        }
    }

    private void removeCard(int cardID)
    {
        taskCardList.Remove(cardID);
    }


    private void initData()
    {

        TASKCARD_DATA = CvsFileUtil.getDataFromCvs("任务卡列表");
        initTaskCardAllDataFrom(TASKCARD_DATA);

        taskCardList = new DictionaryList<int, ParentTaskCard>();
        taskCardIDList_todo = new List<int>();
        taskCardIDList_finish = new List<int>();

    }

    private void generateTodayTask()
    {
        DateTime dateTime = DateTime.Now;

    }

    /// <summary>
    /// Groups card IDs by pushDay. For example, cards 1 and 4 with pushDay 3 give {3: [1, 4]}.
    /// </summary>
    private void initAllTaskPushData()
    {
        taskCardDayPushData = new Dictionary<int, List<int>>();

        List<int> keyList = taskCardAllData.keyList;

        foreach (int cardID in keyList)
        {
            ParentTaskCardData data = taskCardAllData.getValue(cardID);
            if (!taskCardDayPushData.ContainsKey(data.pushDay))
            {
                taskCardDayPushData[data.pushDay] = new List<int>();
            }
            taskCardDayPushData[data.pushDay].Add(data.ID);
        }
    }

    private void initTaskCardAllDataFrom(string[] data)
    {
        taskCardAllData = new DictionaryList<int, ParentTaskCardData>();
        foreach (string sData in data)
        {
            ParentTaskCardData d = new ParentTaskCardData();
            d.initWithStr(sData);
            taskCardAllData.Add(d.ID, d);
        }
    }
}
