/*
 * Builds a questionnaire from the rows that CvsFileUtil.getDataFromCvs returns and keeps it in one
 * lazily created shared instance. Each row becomes an item keyed by its itemID. Callers page
 * through the items PageItemCount at a time and set bSelected on the items the user picks.
 * getTestResult then counts the picks per problemID and returns the problem that got the most.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParentAppStartTest
{
    public DictionaryList<int, ParentAppStartTestItem> itemList;

    public int testResult; 

    static ParentAppStartTest instance;

    /// <summary>
    /// Static, so a change affects every instance, and pageCount and getItemListInPage stay
    /// consistent with each other.
    /// </summary>
    public static int PageItemCount = 5;


    public ParentAppStartTest()
    {
        itemList = new DictionaryList<int, ParentAppStartTestItem>();
        string[] datas = CvsFileUtil.getDataFromCvs("APP开始测试列表");
        
        for(int i=0;i<datas.Length;i++)
        {
            ParentAppStartTestItem item = new ParentAppStartTestItem(datas[i]);
            itemList.Add(item.itemID,item);
        }
    }


    public static ParentAppStartTest getInstance()
    {
        if(instance == null)
        {
            instance = new ParentAppStartTest();
        }
        return instance;
    }

    /// <summary>
    /// The last-page test runs first, so a single page (pageCount 1, index 0) returns 2, not 0.
    /// With 3 pages the indexes 0, 1, 2 give 0, 1, 2.
    /// </summary>
    public int getPageType(int pageIndex)
    {
        int type = 0;
        if(pageIndex == pageCount - 1)
        {
            type = 2;
        }else if (pageIndex == 0)
        {
            type = 0;
        }else{
            type = 1;
        }
        return type;
    }


    /// <summary>
    /// Ceiling division. 12 items give 12/5 = 2 with a remainder, so 3 pages; 10 items give 2; no
    /// items give 0.
    /// </summary>
    public int pageCount
    {
        get
        {
            if (itemList.Length() % PageItemCount == 0)
            {
                return itemList.Length() / PageItemCount;
            }else
            {
                return (itemList.Length() / PageItemCount) + 1;
            }
        }
    }


    public List<ParentAppStartTestItem> getItemListInPage(int pageIndex)
    {
        List<ParentAppStartTestItem> list = new List<ParentAppStartTestItem>();

        // Stops early on a short last page. With 12 items, page 2 starts at i = 10 and breaks at
        // 12, so it returns 2 items.
        for(int i = pageIndex * PageItemCount; i< (pageIndex + 1) * PageItemCount;i++)
        {
            if(i >= itemList.keyList.Count)
            {
                break;
            }
            list.Add(itemList.getValueByIndex(i));
        }

        return list;

        
    }

    /// <summary>
    /// Every key in ParentHallData's ProblemList starts at 0, so problems nobody picked still take
    /// part. The first key seeds the maximum, so ProblemList must hold at least one key. Ties keep
    /// the earliest key because the test is strict: counts {1:2, 2:3, 3:3} return 2.
    /// </summary>
    public int getTestResult()
    {
        DictionaryList<int, int> rstList = new DictionaryList<int, int>();

        foreach(int key in ParentHallData.getInstance().ProblemList.keyList)
        {
            rstList.Add(key,0);
        }


        for (int i = 0; i < itemList.keyList.Count; i++)
        {
            ParentAppStartTestItem item = itemList.getValueByIndex(i);

            if(item.bSelected)
            {
                rstList.dictionary[item.problemID] =
                rstList.dictionary[item.problemID] + 1;
            }
        }

        int max = rstList.keyList[0];
        int maxValue = rstList.getValue(max);
        for (int i = 1; i < rstList.Length(); i++)
        {
            int key = rstList.keyList[i];
            int value = rstList.getValue(key);
            if (value > maxValue)
            {
                max = key;
                maxValue = value;
            }
        }

        

        return max;
    }



}



public class ParentAppStartTestItem
{
    public int itemID;
    public int problemID;
    public string content;
    public bool bSelected;

    public ParentAppStartTestItem(string dataStr)
    {
        initWithStr(dataStr);

    }

    private void initWithStr(string dataStr)
    {
        // Fields are split on every comma, so content gets only the third field and any text after
        // a further comma is dropped. The item starts unselected.
        string[] datas = dataStr.Split(',');
        itemID = int.Parse(datas[0]);
        problemID = int.Parse(datas[1]);
        content = datas[2];
        bSelected = false;
    }


}
