/*
 * Keeps app-wide state in one lazily created instance: banner items and update details parsed from
 * server JSON, plus first-use and version checks kept in Unity PlayerPrefs. The PlayerPrefs
 * properties read storage on every get, and the fields beside them only mirror the last value read
 * or written.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class ParentApp
{
    public List<ParentBannerItem> bannerList;//广告集合

    public int updateType;
    public string updateInfo;
    public string updateUrl = string.Empty;

    public bool isYunwaInit;
    public bool isGetUpdate;

    private static ParentApp instance = null;
    private int firstUse;
    private int fisrtUse1;


    // 初始化类实例
    public static ParentApp getInstance()
    {
        if (instance == null)
        {
            instance = new ParentApp();
        }
        return instance;
    }
    /// <summary>
    /// The key includes Application.version, so this flag reads 0 again after each version change.
    /// </summary>
    public int isFisrtUse
    {
        get
        {
            firstUse = PlayerPrefs.GetInt("FISRT_USE_" + Application.version, 0);
            return firstUse;
        }
        set
        {
            PlayerPrefs.SetInt("FISRT_USE_" + Application.version, value);
            firstUse = value;

        }
    }
    /// <summary>
    /// This key has no version part, so unlike isFisrtUse its value survives app updates.
    /// </summary>
    public int isFisrtUse1
    {
        get
        {
            fisrtUse1 = PlayerPrefs.GetInt("FISRT_USE1", 0);

            return fisrtUse1;
        }
        set
        {
            PlayerPrefs.SetInt("FISRT_USE1", value);
            fisrtUse1 = value;

        }
    }

    public void initAdvListFromJson(LitJson.JsonData json)
    {
        // Replaces the whole list with one item per JSON array element, in array order.
        bannerList = new List<ParentBannerItem>();

        int length = json.Count;
        for (int i = 0; i < length; i++)
        {
            ParentBannerItem item = new ParentBannerItem();
            item.initFromJson(json[i]);
            bannerList.Add(item);
        }
    }

    public void initUpdateInfoFromJson(LitJson.JsonData json)
    {
        updateType = int.Parse(json["updateType"].ToString());
        updateUrl = json["downloadUrl"].ToString();
        // Each '|' in the content becomes a line break, so "a|b" shows as two lines.
        updateInfo = (json["content"].ToString()).Replace("|", "\r\n");
    }
    public int IsUpdateFirstStartUp
    {
        get
        {
            // Gives 1 when no VERSION key exists or it differs from Application.version, otherwise
            // 0; nothing here writes VERSION.
            int isFirstStartUp = 0;
            if (!PlayerPrefs.HasKey("VERSION"))
            {
                isFirstStartUp = 1;
            }
            else if (PlayerPrefs.GetString("VERSION") == Application.version)
            {
                isFirstStartUp = 0;
            }
            else
            {
                isFirstStartUp = 1;
            }
            return isFirstStartUp;

        }
    }
}
