/*
 * Sends page and event statistics to the analytics SDK. The first instance woken in a run starts
 * the SDK, and a static flag keeps later scenes from starting it again. It starts with the Android
 * key and the channel from ParentStaticData, not this class's APP_CHANEL. Each instance records
 * its scene name at Start as a page and closes that page in OnDestroy.
 */
using UnityEngine;
using Umeng;

public class UmengAnalysis : MonoBehaviour
{
    public const string APP_KEY_ANDROID = "YOUR_UMENG_ANDROID_APP_KEY";
    public const string APP_KEY_IPHONE = "YOUR_UMENG_IPHONE_APP_KEY";
    public const string APP_CHANEL = "wandoujia";

    /// <summary>
    /// Points to the most recently woken instance.
    /// </summary>
    public static UmengAnalysis instance;

    static bool IsAppFirstStart = true;
    private string page;

    void Awake()
    {
        instance = this;

        if (IsAppFirstStart)
        {
            Analytics.StartWithAppKeyAndChannelId(UmengAnalysis.APP_KEY_ANDROID, ParentStaticData.getInstance().APP_CHANEL);
            Analytics.SetLogEnabled(true);
            IsAppFirstStart = false;
        }
    }

    void Start()
    {
        print("......start:" + Application.loadedLevelName);
        // The page name is stored so OnDestroy closes the same page that Start opened.
        page = Application.loadedLevelName;
        pageEnter(page);
    }

    void Update()
    {

    }

    void OnDestroy()
    {
        print("......end:" + Application.loadedLevelName);
        pageExit(page);
    }

    /// <summary>
    /// 页面进入统计
    /// </summary>
    /// <param name="page"></param>
    public void pageEnter(string page)
    {
        Analytics.PageBegin(page);
    }
    /// <summary>
    /// 页面退出统计
    /// </summary>
    /// <param name="page"></param>
    public void pageExit(string page)
    {
        Analytics.PageEnd(page);
    }
    /// <summary>
    /// 用户登陆统计
    /// </summary>
    public void userLogin(string userId)
    {
        // The sign-in is reported only while ParentUser reports a logged-in state.
        if (ParentUser.getInstance().loginStatus == ParentUser.LoginType.Login)
        {
            GA.ProfileSignIn(userId);
        }
    }

    /// <summary>
    /// 关闭账户
    /// </summary>
    public void userLogout()
    {
        GA.ProfileSignOff();
    }

    void OnApplicationQuit()
    {
        userLogout();
    }


    public void BannerDown(string id)
    {
        Analytics.Event("Banner_"+id);
    }

    public void GameDayEnter(string id)
    {
        Analytics.Event("GameDay_" + id);
    }

    public void GameBegin(string id)
    {
        // GameBegin and GameEnd must use the same id so the begin and end events pair up under one
        // name.
        Analytics.EventBegin("Game_" + id);
    }

    public void GameEnd(string id)
    {
        Analytics.EventEnd("Game_" + id);
    }
}
