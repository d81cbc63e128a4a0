/*
 * Builds the results screen shown after a talk session: one box per saved scheme-evaluation title,
 * then a row of navigation buttons below them. Start makes the local CSV cache folder, starts
 * loading the current talk's CSV and subscribes to event "301". Only when that event fires does
 * RefeshUI build the boxes, stacking them by the accumulated label height. That same height in
 * heght1 then sets the container's height and decides where each bottom button goes. The "301"
 * listener is removed in OnDestroy, and the header's back action opens the talk list scene.
 */
using UnityEngine;

using System.IO;

public class UIParentAllTalkResilt : MonoBehaviour {

    //得分框预制体
    public GameObject resultContentPre;
    //预制体容器
    public GameObject prefabsParent;
    //路径
    private string csvPath;
    //底部按钮纹理
    public Texture[] buttomButtonTextures;
    //按钮预制体
    public GameObject buttomButtonPrefab;

	// Use this for initialization
	void Start () {
        csvPath = Application.persistentDataPath + "/TalkContentNewTxt/";
        if (!Directory.Exists(csvPath))
        {
            Directory.CreateDirectory(csvPath);
        }
        Debug.LogError("调用5");
        //添加屏幕更新监听
        ParentEventManager.Instance.AddEvent("301", LoadRefreshUI);
        LoadCsvFile(Talk.ParentTalkManage.GetInstance().currentTalkBaseData.talkCsvFileUrl, csvPath);

        UIParentHeader.getInstance().setHeader(1, Talk.ParentTalkInfor.GetInstance().title, true, null, GotoTalkList);
	}

    #region 委托事件

    public void OnDestroy()
    {
        ParentEventManager.Instance.RemoveEvent("301", LoadRefreshUI);
        
    }


    #endregion

    #region 功能性函数

    /// <summary>
    /// Total height of the detail labels added so far; it drives both the container height and the
    /// button placement below.
    /// </summary>
    float heght1 = 0;

    //更新UI内容
    private void RefeshUI()
    {
        //计算所有被存储得方案评估得分
        Talk.ParentTalkResultManage.GetInstance().InitResult();
        // Titles 0 to 2 get no box; with 7 titles, boxes are made for indices 3 to 6.
        for (int i = 3; i < Talk.ParentTalkResultManage.GetInstance().title.Length; i++)
        {
           GameObject temObject = NGUITools.AddChild(prefabsParent, resultContentPre);
            UILabel titleLabel = temObject.transform.FindChild("TitleLabel").GetComponent<UILabel>();

            titleLabel.text = Talk.ParentTalkResultManage.GetInstance().title[i];
            // Each box sits 160 below the one before, plus the running label height, which is a
            // class field. If the refresh runs twice, it keeps growing from its earlier total.
            temObject.transform.localPosition = new Vector3(0, -45 - (i - 3) * 160 - heght1, 0);
            temObject.SetActive(true);
            UILabel detailLabel = temObject.transform.FindChild("detailLabel").GetComponent<UILabel>();
            // Appends, rather than replaces, the text that the first entry of allList stores under
            // this title, passed through UIUtil.LineFeedDeal and followed by a line break.
            detailLabel.text += UIUtil.LineFeedDeal(Talk.ParentTalkResultManage.GetInstance().allList.getValueByIndex(0).solutionList.getValue(Talk.ParentTalkResultManage.GetInstance().title[i])) + "\r\n";
            heght1 += temObject.transform.FindChild("detailLabel").GetComponent<UILabel>().height;
        }

        

        // Short content keeps a fixed height of 1752; otherwise the height is the label total plus
        // 118 per box, e.g. heght1 1000 with 7 titles gives 1000 + 4 × 118 = 1472.
        if (heght1 < (float)(830))
        {
            prefabsParent.GetComponent<UITexture>().height = 1752;
        }
        else
        {
            prefabsParent.GetComponent<UITexture>().height = (int)heght1 + (Talk.ParentTalkResultManage.GetInstance().title.Length-3) * 118;
        }

        if (heght1 > 830)
        {
            Debug.Log(heght1 + ":" + prefabsParent.GetComponent<UITexture>().height);
            // Tall content also reserves 180 per entry in ParentTalkInfor's button list, e.g. 1472
            // + 2 × 180 = 1832, while the loop below builds its buttons from the current method's
            // list.
            prefabsParent.GetComponent<UITexture>().height = prefabsParent.GetComponent<UITexture>().height + Talk.ParentTalkInfor.GetInstance().buttonList.Length() * 180;
        }


        for (int i = 0; i < ParentMethodManager.getInstance().CurrentMethod.buttonList.Length(); i++)
        {
            UIParentAllTalkResultButton temObject = NGUITools.AddChild(prefabsParent, buttomButtonPrefab).GetComponent<UIParentAllTalkResultButton>();
           temObject.GetComponent<UITexture>().mainTexture = buttomButtonTextures[i];
            temObject.SetContent(ParentMethodManager.getInstance().CurrentMethod, ParentMethodManager.getInstance().CurrentMethod.buttonList.keyList[i]);
            // On the last talk in talkList, the button with key "1", which advances to the next
            // talk, is hidden.
            if (Talk.ParentTalkManage.GetInstance().curentTalkIndex == Talk.ParentTalkManage.GetInstance().talkList.Length() - 1 && ParentMethodManager.getInstance().CurrentMethod.buttonList.keyList[i] == "1")
            {
                temObject.gameObject.SetActive(false);
            }
            // Several buttons stack 160 apart, starting 1208 down for short content, or 550 short
            // of the container's height for tall content.
            if (ParentMethodManager.getInstance().CurrentMethod.buttonList.Length() > 1)
            {
                if ((float)(heght1) <= 768.0f)
                {
                    temObject.transform.localPosition = new Vector3(0, -(1208 + i * 160), 0);
                }
                else
                {
                    temObject.transform.localPosition = new Vector3(0, -((int)prefabsParent.GetComponent<UITexture>().height + i * 160 - 550), 0);
                }
            }
            else
            {
                // A single button sits 180 short of the container's height, and both branches give
                // that same position.
                if (prefabsParent.GetComponent<UITexture>().height <= 1752)
                {
                    temObject.transform.localPosition = new Vector3(0, -(((int)prefabsParent.GetComponent<UITexture>().height) - 180), 0);
                }
                else
                {
                    temObject.transform.localPosition = new Vector3(0, -((int)prefabsParent.GetComponent<UITexture>().height - 180), 0);
                }
            }

        }

    }

    #endregion

    #region 消息监听处理

	private void LoadRefreshUI(string args, string args1)
	{
        RefeshUI();
	}
    #endregion

    #region 配置方案
    //加载CSV文件	
    private void LoadCsvFile(string url, string path)
    {
        // The cache file is named by the URL's hash code under path, so an existing file means the
        // CSV was fetched before.
        if (!File.Exists(path + url.GetHashCode()))
        {
            StartCoroutine(CvsFileUtil.DownLoadCsvFromWeb(url, path));
        }
        else
        {
            StartCoroutine(CvsFileUtil.LoadFromLocal(url, path));
        }
    }
    #endregion

    #region 界面跳转

    private void GotoTalkList()
    {
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TalkListNew);
    }

    #endregion


}
