/*
 * Shows a talk's intro page once its CSV is loaded. With fromType 1, Start first requests talk
 * data from the server and waits for event "2002"; otherwise it calls LoadMsgResquest directly.
 * LoadMsgResquest loads the current talk's CSV, cached or downloaded, and subscribes CsvFileReturn
 * to "301". CsvFileReturn sets up the intro data and logs the view. It then either shows the intro
 * text and start button or jumps straight to the talk scene.
 */
using UnityEngine;
using System.IO;
using Talk;

/// <summary>
/// 对话
/// </summary>
public class UIParentTalkIntro : MonoBehaviour
{
    /// <summary>
    /// 对话的介绍
    /// </summary>
    public UILabel introLabel;

    /// <summary>
    /// 开始对话的按按钮
    /// </summary>
    public UIButton startTalkButton;
    public ParentTalkBaseData talkMsg;

    private string csvPath;
    /// <summary>
    /// Set by the caller before switching to this scene; only the value 1 changes what Start does.
    /// </summary>
    public static int fromType = 0;
    //对话背景
    public UITexture textureBg;

    //当为1的时候在线版本从接口获取信息，如果为0的时候本地版本
    public static bool flagLaoWang = true;

    // Use this for initialization
    void Start()
    {
        // Kept hidden until CsvFileReturn decides the intro page should be shown.
        startTalkButton.gameObject.SetActive(false);
        if (fromType == 1)
        {
            GameNetService.OntalkMsgRequest();
            ParentEventManager.Instance.AddEvent("2002", LoadMsgResquest);

        }
        else
        {
            // The arguments are placeholders; LoadMsgResquest ignores them.
            LoadMsgResquest("0", "1");
        }
    }
    
    private void OnDestroy()
    {
        ParentEventManager.Instance.RemoveEvent("2002",LoadMsgResquest);
        ParentEventManager.Instance.RemoveEvent("301", CsvFileReturn);
    }

    private void RefeshUI()
    {
        introLabel.text = UIUtil.LineFeedDeal(ParentTalkInfor.GetInstance().detail);
        startTalkButton.transform.GetChild(0).GetComponent<UILabel>().text = ParentTalkInfor.GetInstance().btString;
        UIParentHeader.getInstance().setHeader(1, ParentTalkInfor.GetInstance().title, true, null , null);
    }

    private void CsvFileReturn(string strEvent, string args)
    {
        ParentTalkManage.GetInstance().InitIntroData();

        //向统计模块发送量数据：对话，1个。
        LogRecord.dialogDetailLog(ParentTalkManage.GetInstance().currentTalkBaseData.id, ParentTalkManage.GetInstance().currentTalkBaseData.title);

        //判断显示界面还是直接跳转
        if (ParentTalkInfor.GetInstance().isShowIntroPage == "1")
        {
            // Intro flag "1" fills the text and reveals the start button; any other value skips
            // the page.
            RefeshUI();
            textureBg.gameObject.SetActive(false);
            startTalkButton.gameObject.SetActive(true);
        }
        else
        {
            ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TalkNew);
            textureBg.gameObject.SetActive(true);
            startTalkButton.gameObject.SetActive(false);
            // A loading overlay is shown while the talk scene opens.
            UIParentLoading.instance.show();
        }
    }

    public void LoadMsgResquest(string args, string arg)
    {
        // The cache folder is created on demand before LoadCsvFile checks it for the file.
        csvPath = Application.persistentDataPath + "/TalkContentNewTxt/";
        if (!Directory.Exists(csvPath))
            Directory.CreateDirectory(csvPath);

        LoadCsvFile(ParentTalkManage.GetInstance().currentTalkBaseData.talkCsvFileUrl, csvPath);

        ParentEventManager.Instance.AddEvent("301", CsvFileReturn);
    }

    public void LoadCsvFile()
    {
        CvsFileUtil.GetFromLocal("对话文件");
    }

    public void LoadCsvFile(string url, string path)
    {
        if (!File.Exists(path + url.GetHashCode()))
        {

            StartCoroutine(CvsFileUtil.DownLoadCsvFromWeb(url, path));
        }
        else
        {
            StartCoroutine(CvsFileUtil.LoadFromLocal(url, path));
        }
    }

    /// <summary>
    /// 进入对话的按钮
    /// </summary>
    public void StartTalkButton()
    {
        ParentScenesManager.getInstance().gotoScene(ParentScenesManager.Scene_TalkNew);
    }

}
